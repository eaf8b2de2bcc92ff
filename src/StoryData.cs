/*
 * Keeps named story values in four serializable lists, one per value type, so they can be saved
 * inside a profile. Only booleans have accessors. Lookups go by name and take the first match;
 * setting a name that is not present appends a new entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class StoryData
{
    public List<StringObject> stringObjects = new List<StringObject>();
    public List<IntObject> intObjects = new List<IntObject>();
    public List<FloatObject> floatObjects = new List<FloatObject>();
    public List<BoolObject> boolObjects = new List<BoolObject>();

    public bool GetBool(string name, bool defaultValue = false)
    {
        // An empty list or a missing name returns the default. For example, GetBool("x", true) on
        // a new profile gives true.
        if (boolObjects.Count > 0)
        {
            BoolObject boolObject = boolObjects.FirstOrDefault(s => s.name == name);
            if (boolObject == null)
            {
                return defaultValue;
            }
            return boolObject.value;
        }
        return defaultValue;
    }

    public void SetBool(string name, bool value)
    {
        if (boolObjects.Count > 0)
        {
            BoolObject boolObject = boolObjects.FirstOrDefault(s => s.name == name);
            if (boolObject != null)
            {
                boolObject.value = value;
                return;
            }
        }
        // Reached whenever no entry has the name, including when the list is empty.
        boolObjects.Add(new BoolObject() { name = name, value = value });
    }
}


/// <summary>
/// Name-value pair; each subclass below fixes the value type for one of the lists in StoryData.
/// </summary>
[Serializable]
public class StoryObject<T>
{
    public string name;
    public T value;
}

[Serializable]
public class StringObject : StoryObject<string> { }

[Serializable]
public class IntObject : StoryObject<int> { }

[Serializable]
public class FloatObject : StoryObject<float> { }

[Serializable]
public class BoolObject : StoryObject<bool> { }
