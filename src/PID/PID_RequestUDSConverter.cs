using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BriveRa.PID
{
    /// <summary>
    /// 3.2.0.0 NEW
    /// Support class for converting a JSON file into a Deserialized Dictionary (Table) of
    /// UDSPID entries while recovering from missing deprecated (unused) columns'
    /// property name and value pairs.
    /// </summary>
    public class PID_RequestUDSConverter<T> : JsonConverter<T> where T : class
    {
        public override bool CanConvert(System.Type typeToConvert)
        {
            // Only the list type is converted; the elements use the default PID_RequestUDS
            // deserialization through its JsonConstructor.
            return typeToConvert == typeof(PID_RequestUDSList);
        }

        public override T Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            // Parse the JSON value at the reader's position into a document.
            using (JsonDocument jsonDocument = JsonDocument.ParseValue(ref reader))
            {
                JsonElement root = jsonDocument.RootElement;

                var rootElements = root.EnumerateArray();
                // EnumerateArray throws if the root is not a JSON array.
                var rootElementsArray = rootElements.ToArray();

                PID_RequestUDSList entries = new PID_RequestUDSList();

                // Deserialize each array element into the concrete class and add it to the list.
                foreach (var rootElement in rootElementsArray)
                {
                    var re = rootElement.GetRawText();
                    
                    // Deserialize gets the same options. This is safe from recursion only because
                    // CanConvert returns false for PID_RequestUDS.
                    var s = (PID_RequestUDS)JsonSerializer.Deserialize(re, typeof(PID_RequestUDS), options);
                    
                    // s must be cast as PID_RequestBase to be added to the entries (List<>).
                    entries.Add(s);
                }

                // The dynamic cast lets a PID_RequestUDSList be returned as T; it fails at run
                // time if T is some other type.
                return (dynamic)entries;
            }
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            // Check if the value type is IEnumerable.
            if (value.GetType() != typeof(string) && (value is System.Collections.IEnumerable enumerable))
            {
                // Mark start of array.
                writer.WriteStartArray();

                // Loop array and serialize each value.
                foreach (object arrayValue in enumerable)
                {
                    // Serializing as object uses each element's run-time type, so the derived
                    // PID_RequestUDS properties are written rather than only those of the base
                    // type.
                    JsonSerializer.Serialize<object>(writer, arrayValue, options);
                }

                // Mark end of array.
                writer.WriteEndArray();
            }
            else
            {
                // Handle non-enumerable types.
                JsonSerializer.Serialize<object>(writer, value, options);
            }
        }
    }
}
