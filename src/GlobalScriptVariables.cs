/*
 * Keeps one process-wide table of named script variables stored as strings, read back through
 * typed getters that return 0 or null for a missing key. serialise and deserialise write and read
 * the whole table as key/value string pairs closed by a "##END##" marker, and deserialise replaces
 * the table's contents.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ExcruciatingGuitarVoyage
{
    class GlobalScriptVariables
    {
        private static Dictionary<string, string> s_variables = new Dictionary<string, string>();

        /// <summary>
        /// Returns the live dictionary, so edits made through it change the stored variables.
        /// </summary>
        public static Dictionary<string, string> getVars()
        {
            return s_variables;
        }

        /// <summary>
        /// A missing key gives 0; a stored value that is not an integer makes Convert.ToInt32
        /// throw.
        /// </summary>
        public static int getValueI(string key)
        {
            int ret = 0;
            string val;
            s_variables.TryGetValue(key, out val);
            if (val != null)
            {
                ret = Convert.ToInt32(val, (IFormatProvider)CultureInfo.InvariantCulture);
            }
            return ret;
        }

        public static float getValueF(string key)
        {
            float ret = 0;
            string val;
            s_variables.TryGetValue(key, out val);
            if (val != null)
            {
                ret = (float)Convert.ToDouble(val);
            }
            return ret;
        }

        public static string getValue(string key)
        {
            string val;
            s_variables.TryGetValue(key, out val);
            return val;
        }

        public static void setValue(string key, int value)
        {
            s_variables[key] = Convert.ToString(value);
        }

        public static void setValue(string key, float value)
        {
            s_variables[key] = Convert.ToString(value);
        }

        public static void setValue(string key, string value)
        {
            s_variables[key] = value;
        }

        public static void serialise(BinaryWriter streamWriter)
        {
            foreach(var v in s_variables)
            {
                streamWriter.Write(v.Key);
                streamWriter.Write(v.Value);
            }

            // deserialise stops on this marker, so no count of pairs is written up front.
            streamWriter.Write("##END##");
        }

        public static void deserialise(BinaryReader streamReader)
        {
            // Cleared first so that variables absent from the stream do not survive a load.
            clear();
            while (true)
            {
                string key = streamReader.ReadString();
                if (key == "##END##")
                {
                    break;
                }
                if (key == null)
                {
                    break;
                }
                string value = streamReader.ReadString();
                s_variables[key] = value;
            }
        }

        public static void clear()
        {
            s_variables.Clear();
        }
    }
}
