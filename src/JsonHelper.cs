/*
 * Lets JsonUtility read and write a List<T> by wrapping it in a serializable object with a single
 * Items field, since JsonUtility handles objects rather than bare top-level arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public static class JsonHelper {
    public static List<T> FromJson<T>(string json) {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(List<T> array) {
        Wrapper<T> wrapper = new Wrapper<T> {
            Items = array
        };
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(List<T> array, bool prettyPrint) {
        Wrapper<T> wrapper = new Wrapper<T> {
            Items = array
        };
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    [System.Serializable]
    private class Wrapper<T> {
        public List<T> Items;
    }
}
