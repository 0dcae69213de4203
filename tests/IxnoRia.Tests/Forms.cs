using System;
using System.Reflection;
using System.Windows.Forms;

namespace IxnoRia.Tests
{
    /// <summary>Reads a form's designer fields (controls are private, as Visual Studio declares them).</summary>
    public static class Forms
    {
        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>A screen's state query (IsRecording ...), called by reflection as the screens differ by engine.</summary>
        public static bool Is(object form, string method)
        {
            return (bool)form.GetType().GetMethod(method).Invoke(form, null);
        }

        /// <summary>Whether the screen still compresses (DirectShow) or syncs the file (Media Foundation).</summary>
        public static bool Busy(object form)
        {
            MethodInfo busy = form.GetType().GetMethod("IsCompressing") ?? form.GetType().GetMethod("IsFileSync");
            return busy != null && (bool)busy.Invoke(form, null);
        }
    
        /// <summary>A window message (key down, character) handed to the control as the message loop hands it on.</summary>
        public static void Send(Control control, int message, IntPtr wParam)
        {
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { Message.Create(control.Handle, message, wParam, IntPtr.Zero) });
        }
    }
}
