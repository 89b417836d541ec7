/*
 * Rocks a visual element left and right in shrinking swings and then back upright, awaiting each
 * rotation so the seven steps play one after another.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Calnotia.Common.Views.Extensions
{
    public static class AnimationExtensions
    {
        public static async Task Shake(this VisualElement elem, int amplitude = 20, uint totalLength = 250)
        {
            // Unsigned integer division: the default 250 gives 35 ms per step, so 245 ms in all.
            var segmentLength = totalLength / 7;

            await elem.RotateTo(-amplitude, segmentLength);
            await elem.RotateTo(amplitude, segmentLength);
            // Halving truncates, so the default 20 swings to ±10 then ±5, and an amplitude of 5
            // gives ±2 then ±1.
            await elem.RotateTo(-(amplitude) / 2, segmentLength);
            await elem.RotateTo((amplitude) / 2, segmentLength);
            await elem.RotateTo(-(amplitude) / 4, segmentLength);
            await elem.RotateTo((amplitude) / 4, segmentLength);
            await elem.RotateTo(0, segmentLength);
        }
    }
}
