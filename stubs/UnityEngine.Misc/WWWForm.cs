// Stand-in for Unity's WWWForm: keeps the fields and files a request would send.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        public readonly Dictionary<string, byte[]> Fields = new Dictionary<string, byte[]>();   // not Unity's: name -> value bytes
        public readonly Dictionary<string, string> FileNames = new Dictionary<string, string>(); // not Unity's: name -> file name
        public void AddField(string fieldName, string value) => Fields[fieldName] = Encoding.UTF8.GetBytes(value ?? "");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            Fields[fieldName] = contents;
            FileNames[fieldName] = fileName ?? fieldName + ".dat";
        }
    }
}
