/*
 * Extension helpers. They copy a dictionary's keys or values into new lists, store and read
 * int-keyed entries in a string-keyed dictionary, and hide or show a Transform by scaling it.
 * DisTxt reads the DisplayText label of an enum member and falls back to the member's name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace YUtils
{
    public static class SomeExFun
    {
        /// <summary>
        /// Copies the values into a new list in the dictionary's enumeration order, so later
        /// additions or removals do not change the list.
        /// </summary>
        public static List<U> ConvertValuesToList<T, U>(this Dictionary<T, U> dict)
        {
            var list = new List<U>();
            foreach (var kv in dict)
                list.Add(kv.Value);

            return list;
        }

        public static List<T> ConvertKeysToList<T, U>(this Dictionary<T, U> dict)
        {
            var list = new List<T>();
            foreach (var kv in dict)
                list.Add(kv.Key);

            return list;
        }


        /// <summary>
        /// The int key is stored as its decimal string, so key 7 and the string "7" name the same
        /// entry.
        /// </summary>
        public static void SaveSet(this Dictionary<string, int> dic, int key, int value)
        {
            dic[key.ToString()] = value;
        }

        /// <summary>
        /// Throws KeyNotFoundException if the key was never set.
        /// </summary>
        public static int SaveGet(this Dictionary<string, int> dic, int key)
        {
            return dic[key.ToString()];
        }

        /// <summary>
        /// A zero scale hides the object while it stays active; MyShow sets the scale back to 1,
        /// not to any earlier scale.
        /// </summary>
        public static void MyHide(this Transform tf)
        {
            tf.localScale = Vector3.zero;
        }

        public static void MyShow(this Transform tf)
        {
            tf.localScale = Vector3.one;
        }


        public static string DisTxt(this Enum en)
        {
            var type = en.GetType();
            // The member is looked up by name. A value with no single named member, such as a
            // combined flags value or an undefined number, finds none and falls back to ToString.
            var memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof(DisplayText), false);
                if (attrs != null && attrs.Length > 0)
                    return ((DisplayText)attrs[0]).Text;
            }

            return en.ToString();
        }
    }

    public class DisplayText : Attribute
    {
        private string text;

        public DisplayText(string Text)
        {
            text = Text;
        }

        public string Text
        {
            get => text;
            set => text = value;
        }
    }
}
