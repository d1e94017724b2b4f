// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): the phone's activity
// prints each call it receives.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) { Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
    }
}
