/*
 * Test-only stand-in: Mono has no WPF, and GooBall names PresentationCore's BitmapImage (its
 * Image field) and PresentationFramework's Application (App.Dispatcher in its constructor), so
 * Mono cannot load or compile GooBall. This hands Mono empty types of those names so that GooBall
 * loads; the tests never make a picture. On Windows the real assemblies are found first and this
 * is never asked.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    internal static class PresentationCoreStandIn
    {
        private static readonly Lazy<Assembly> Core = new Lazy<Assembly>(() => Define("PresentationCore", "System.Windows.Media.Imaging.BitmapImage"));
        private static readonly Lazy<Assembly> Framework = new Lazy<Assembly>(() => Define("PresentationFramework", "System.Windows.Application"));

        private static Assembly Define(string name, string typeName)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
            assembly.DefineDynamicModule(name).DefineType(typeName, TypeAttributes.Public).CreateType();
            return assembly;
        }

        static PresentationCoreStandIn()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                e.Name.StartsWith("PresentationCore,") ? Core.Value : e.Name.StartsWith("PresentationFramework,") ? Framework.Value : null;
        }

        /// <summary>
        /// Call before a method that uses GooBall is compiled.
        /// </summary>
        public static void Register() { }
    }
}
