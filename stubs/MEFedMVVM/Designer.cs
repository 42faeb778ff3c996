// Stand-in for MEFedMVVM.Common.Designer (MEFedMVVM library).
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MEFedMVVM.Common
{
    public static class Designer
    {
        private static readonly Lazy<bool> isInDesignMode = new Lazy<bool>(() =>
        {
            try
            {
                return ReadDesignMode();
            }
            catch (Exception)
            {
                // No WPF assemblies (Mono): no designer either.
                return false;
            }
        });

        /// <summary>
        /// True only inside the XAML designer, which changes the default of
        /// DesignerProperties.IsInDesignMode; false in a running program.
        /// </summary>
        public static bool IsInDesignMode
        {
            get { return isInDesignMode.Value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ReadDesignMode()
        {
            return (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue;
        }
    }
}
