/*
 * Uses reflection to check each Resources class named in the inline data. Every public static
 * string property must return non-empty text. Every public static string method, called with one
 * placeholder per parameter, must return text that holds each placeholder.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ExportAddons.Tests
{
    public class ResourcesTests
    {
        /// <summary>
        /// Every string that a Resources class declares is in its .resx, and every Format method
        /// puts each argument it is given into its text.
        /// </summary>
        [Theory]
        [InlineData(typeof(ExportComputerAVIAddonDll.Properties.Resources))]
        [InlineData(typeof(ExportComputerH264AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportMobileMp4AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportWebTabDll.Properties.Resources))]
        [InlineData(typeof(ExportComputerMpeg1AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportComputerMpeg2AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportMobileH264AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportComputermp4AddonDll.Properties.Resources))]
        [InlineData(typeof(ExportComputerMovAddonDll.Properties.Resources))]
        public void EveryStringIsThereAndEveryFormatKeepsItsArguments(Type resources)
        {
            // Static properties are read with a null target, and a null or an empty value both
            // fail.
            foreach (PropertyInfo property in resources.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)))
            {
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name + " is missing or empty");
            }

            // IsSpecialName drops property getters, so the get_ methods already checked above are
            // not called again.
            foreach (MethodInfo method in resources.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => !m.IsSpecialName && m.ReturnType == typeof(string)))
            {
                // Each argument is its parameter name in angle brackets, so a parameter named
                // count becomes "<count>" and each one is a distinct, searchable text.
                object[] args = method.GetParameters().Select(p => (object)("<" + p.Name + ">")).ToArray();
                string text = (string)method.Invoke(null, args);
                foreach (string arg in args)
                {
                    // A format that drops a placeholder fails here, and the message shows the full
                    // text.
                    Assert.True(text.Contains(arg), method.Name + " leaves out " + arg + ": " + text);
                }
            }
        }
    }
}
