// Stand-in for Unity's WWWForm: a request's form; the stand-ins send no request, so it keeps nothing.
namespace UnityEngine
{
    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { }
    }
}
