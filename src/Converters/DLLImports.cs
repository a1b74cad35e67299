/*
 * Declares the gdi32 DeleteObject import so managed code can release a GDI object handle.
 */
using System;
using System.Windows.Markup;
using System.Windows.Baml2006;
using System.Windows;
using System.Runtime.InteropServices;

namespace Miviro.UniConfig.Converters
{
    public static class DllImports
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
