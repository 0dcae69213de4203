using System.Reflection;

namespace IxnoRia.Tests
{
    /// <summary>Reads a form's designer fields (controls are private, as Visual Studio declares them).</summary>
    public static class Forms
    {
        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }
    }
}
