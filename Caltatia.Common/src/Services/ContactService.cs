/*
 * Posts a contact message as JSON to the api/contact path of a base address taken from
 * CONTACT_SERVICE_URL, with a fixed fallback, and records the outcome in HttpStatusCode and
 * IsSuccess for the caller to read once PostAsync completes. One instance holds the result of its
 * latest call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calnotia.Common.Models;

namespace Caltatia.Common.Services
{
    public class ContactService
    {
        static readonly string BaseUrl = Environment.GetEnvironmentVariable("CONTACT_SERVICE_URL") ?? "https://www.contact-service.example/";
        static readonly TimeSpan TimeOut = new TimeSpan(0, 0, 20);

        public HttpStatusCode HttpStatusCode { get; private set; }
        public bool IsSuccess { get; private set; }

        public async Task PostAsync(ContactApiModel model)
        {
            var json = JsonConvert.SerializeObject(model);
            try
            {
                // A new client is created and disposed on each call; hitting the 20-second timeout
                // surfaces as TaskCanceledException.
                using (var httpClient = new HttpClient
                    {
                        BaseAddress = new Uri(BaseUrl),
                        Timeout = TimeOut
                    })
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    var response = await httpClient.PostAsync("api/contact", content);
                    // The body is read but not kept; only the status code and success flag are
                    // stored.
                    await response.Content.ReadAsStringAsync();
                    HttpStatusCode = response.StatusCode;
                    IsSuccess = response.IsSuccessStatusCode;
                }
            }
            catch (WebException exception)
            {
                // The status is set before the rethrow, so a WebException leaves PostAsync with
                // the properties already updated, while every other exception is swallowed and
                // reported as NotFound.
                if (exception.Status != WebExceptionStatus.Success)
                {
                    HttpStatusCode = HttpStatusCode.ServiceUnavailable;
                    IsSuccess = false;
                }
                throw;
            }
            catch (TaskCanceledException)
            {
                HttpStatusCode = HttpStatusCode.NotFound;
                IsSuccess = false;
            }
            catch (Exception)
            {
                HttpStatusCode = HttpStatusCode.NotFound;
                IsSuccess = false;
            }
        }
    }
}
