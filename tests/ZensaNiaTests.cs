using System;
using System.Linq;
using Xunit;
using zensaNia;

namespace ExportAddons.Tests
{
    public class ZensaNiaTests
    {
        /// <summary>
        /// Each text effect has its own value, so the engine and a flag test tell every effect apart.
        /// </summary>
        [Fact]
        public void EveryTextEffectHasItsOwnValue()
        {
            int[] values = Enum.GetValues(typeof(TC_TXTEFFECTS_TYPE)).Cast<int>().ToArray();

            Assert.Equal(values.Length, values.Distinct().Count());
        }
    }
}
