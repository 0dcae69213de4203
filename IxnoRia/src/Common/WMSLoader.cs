/*
 * Loads a plugin assembly from a path, creates one instance of a named type with its parameterless
 * constructor, and then reaches its methods and properties by name through reflection. Because it
 * derives from MarshalByRefObject, callers in another AppDomain work through a proxy while the
 * assembly loads in this object's domain. Load must have succeeded first, because the other
 * members use the fields it sets.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace IxnoRia.Common
{
    /// <summary>
    /// WMS 플러그인 도메인 안에서 고객사 WMS DLL({CODE}.dll, 형식 {CODE}.WMS)을 로드하고 호출 (WMSManager 가 생성)
    /// 플러그인 메서드는 Task&lt;{CODE}.TaskResult&gt; (Success, Message) 를 돌려준다.
    /// </summary>
    public class WMSLoader : MarshalByRefObject
    {
        private Assembly _assembly;
        private Type _type;
        private object _instance;

        public (bool success, string message) Load(string dllPath, string typeName)
        {
            try
            {
                _assembly = Assembly.LoadFrom(dllPath);
                _type = _assembly.GetType(typeName);
                if (_type == null)
                {
                    return (false, string.Format("WMS 형식을 찾을 수 없습니다. ({0})", typeName));
                }
                _instance = Activator.CreateInstance(_type);
                return (true, "");
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        public (bool success, string message) Execute(string methodName, object[] args)
        {
            // The method is looked up by name alone, so an overloaded name throws
            // AmbiguousMatchException; exceptions from the call are not caught here.
            object output = _type.GetMethod(methodName).Invoke(_instance, args);
            if (output is Task task)
            {
                // Wait blocks until the task finishes, and Result is read by reflection because
                // the task's result type belongs to the plugin.
                task.Wait();
                output = task.GetType().GetProperty("Result").GetValue(task);
            }

            // Any result object with a bool Success and a string Message property is accepted.
            Type result_type = output.GetType();
            return ((bool)result_type.GetProperty("Success").GetValue(output), (string)result_type.GetProperty("Message").GetValue(output));
        }

        public object GetProperty(string propertyName)
        {
            return _type.GetProperty(propertyName).GetValue(_instance);
        }

        public void SetProperty(string propertyName, object value)
        {
            _type.GetProperty(propertyName).SetValue(_instance, value);
        }

        public Type GetLoadedType(string typeName)
        {
            return _assembly.GetType(typeName);
        }

        public void Cleanup()
        {
            (_instance as IDisposable)?.Dispose();
            _instance = null;
            _type = null;
            _assembly = null;
        }
    }
}
