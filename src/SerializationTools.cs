/*
 * Converts objects to and from JSON text with System.Text.Json, including public fields as well as
 * properties, either as strings or through files read and written whole. The file overloads use an
 * out flag to report whether a failure came from the JSON step rather than from file access.
 */
using System;
using System.IO;
using System.Text.Json;


namespace BriveRa {
    public class SerializationTools {

        public static object DeserializeClass(string jsonString, Type objType) {
            object retval = null;
            // A null string skips parsing and returns null. An empty string still reaches the
            // serializer, which rejects it as invalid JSON.
            if(jsonString != null) {
                try {
                    JsonSerializerOptions options = new JsonSerializerOptions {
                        IncludeFields = true,
                        WriteIndented = true,
                    };
                    retval = JsonSerializer.Deserialize(jsonString, objType, options);
                } catch(Exception ex) {
                    throw ex;
                }
            }
            return retval;
        }


        public static object DeserializeClass(string fullFileName, Type objType, out bool deserializationException)
        {
            // The flag is set only when parsing fails. A caller that catches the rethrown
            // exception sees false for an open or read failure and true for malformed content,
            // such as an empty file.
            deserializationException = false;
            string s = null;
            try
            {
                FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
                using (StreamReader sr = new StreamReader(fs)) {
                    s = sr.ReadToEnd();
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

            object retval = null;
            try
            {
                retval = DeserializeClass(s, objType);
            }
            catch(Exception ex)
            {
                deserializationException = true;
                throw ex;
            }

            return retval;
        }


        public static string SerializeClass(object obj, Type objType) {
            JsonSerializerOptions options = new JsonSerializerOptions {
                IncludeFields = true,
                WriteIndented = true,
            };
            string jsonString = null;
            try {
                jsonString = JsonSerializer.Serialize(obj, objType, options);
            } catch(Exception ex) {
                throw ex;
            }
            return jsonString;
        }


        /// <summary>
        /// Serializes first and writes only if that succeeds. The flag becomes true only for a
        /// serialization failure, while a write error leaves it false. WriteAllText creates the
        /// file or replaces its contents.
        /// </summary>
        public static void SerializeClass(object obj, Type objType, string fullFileName, out bool serializationException)
        {
            serializationException = false;
            string s = null;
            try
            {
                s = SerializeClass(obj, objType);
            }
            catch(Exception ex)
            {
                serializationException = true;
                throw ex;
            }

            try
            {
                File.WriteAllText(fullFileName, s);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }


    }
}
