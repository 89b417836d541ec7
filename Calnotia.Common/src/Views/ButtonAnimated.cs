/*
 * Pulses a button by scaling it to 1.2 and back to 1.0, each step taking 100 ms and awaited in
 * turn.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class ButtonAnimated : Button
    {
        private const int AnimationTime = 100;

        public async Task AnimateButton()
        {
            await this.ScaleTo(1.2, AnimationTime);
            await this.ScaleTo(1.0, AnimationTime);
        }
    }
}
