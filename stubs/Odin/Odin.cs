// Stand-in for Odin Inspector's SerializedMonoBehaviour: fields Unity can't serialize (dictionaries) are kept in
// Odin's own data. Here that data is JSON of {field: value}; setting OdinData (in a view) fills those fields.
using System.Text.Json;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public string OdinData
        {
            set
            {
                foreach (var member in JsonDocument.Parse(value).RootElement.EnumerateObject())
                {
                    var f = GetType().GetField(member.Name) ?? throw new System.FormatException($"{GetType().Name} has no field {member.Name}");
                    f.SetValue(this, JsonSerializer.Deserialize(member.Value.GetRawText(), f.FieldType, options));
                }
            }
        }
    }
}
