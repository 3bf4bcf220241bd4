/*
 * Typed get and set helpers over WPF's Application.Current.Properties, which holds state shared
 * across the whole application. PhotoCollector reads the "folderhistory" stack through GetStack.
 */
using System.Collections.Generic;
using System.Windows;

namespace PhotoCenter.Utils
{
    public static class PropertyHelper
    {
        /// <summary>
        /// Returns def when the key is absent or holds anything other than a boxed int. Unboxing
        /// needs the exact type, so a boxed long also gives def.
        /// </summary>
        public static int GetInt(string property, int def)
        {
            int propertyVal = def;
            object val = Application.Current.Properties[property];
            if (val != null)
            {
                try
                {
                    propertyVal = (int)val;
                }
                catch
                {

                }
            }
            return propertyVal;
        }

        public static void SetInt(string property, int val)
        {
            Application.Current.Properties[property] = val;
        }

        /// <summary>
        /// Returns def for an absent key or a non-string value. A stored null also gives def,
        /// because null is treated as absent.
        /// </summary>
        public static string GetString(string property, string def)
        {
            string propertyVal = def;
            object val = Application.Current.Properties[property];
            if (val != null)
            {
                try
                {
                    propertyVal = (string)val;
                }
                catch
                {

                }
            }
            return propertyVal;
        }

        public static void SetString(string property, string val)
        {
            Application.Current.Properties[property] = val;
        }

        /// <summary>
        /// Returns a stack, so Peek gives the last pushed item; a missing
        /// value is replaced by a new empty stack that is stored before returning.
        /// </summary>
        public static Stack<T> GetStack<T>(string property)
        {
            object val = Application.Current.Properties[property];
            if (val == null)
            {
                val = new Stack<T>();
            }
            // Storing the new stack means later Push calls on the returned object persist under
            // the key.
            Application.Current.Properties[property] = val;
            // Throws InvalidCastException if the key holds another type, including a Stack with a
            // different element type.
            return (Stack<T>)val;
        }
    }
}
