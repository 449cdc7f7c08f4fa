// Stand-in for the project's analytics wrapper (Metrica): each reported event is printed instead of sent.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Analytics: prints "Metrica: name {key: value, ...}", nested dictionaries in braces.</summary>
public static class Metrica
{
    public static void ReportEvent(string name, Dictionary<string, object> values)
    {
        Debug.Log("Metrica: " + name + " " + Format(values));
    }

    private static string Format(object value)
    {
        var dictionary = value as IDictionary;
        if (dictionary == null)
        {
            return value == null ? "null" : value.ToString();
        }
        return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + ": " + Format(dictionary[k]))) + "}";
    }
}
