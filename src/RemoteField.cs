/*
 * Reads and writes a named instance field, public or private, on a chosen MonoBehaviour through
 * reflection, looking the field up again on every access to Value. With no target or no such
 * field, reading yields default(T) and writing does nothing. The two subclasses fix T to int and
 * float as concrete types.
 */
using UnityEngine;
using System.Reflection;

[System.Serializable]
public class RemoteField<T>
{
    public MonoBehaviour targetScript;
    public string fieldName;

    private FieldInfo GetFieldInfo()
    {
        if (targetScript == null)
            return null;

        // reflectively grab the field called fieldName from our targetScript.
        return targetScript.GetType().GetField(fieldName,
                                               BindingFlags.Public
                                                | BindingFlags.NonPublic
                                                | BindingFlags.Instance);
    }

    // the values returned here become the value getter and setter of our Value property.
    public T Value
    {
        get
        {
            FieldInfo fieldInfo = GetFieldInfo();
            if(fieldInfo != null)
                return (T)fieldInfo.GetValue(targetScript);
            else
                return default(T);
        }
        set
        {
            FieldInfo fieldInfo = GetFieldInfo();
            if (fieldInfo != null)
                fieldInfo.SetValue(targetScript, value);
        }
    }
}

[System.Serializable]
public class RemoteIntHealth : RemoteField<int> { }
[System.Serializable]
public class RemoteFloatHealth : RemoteField<float> { }
