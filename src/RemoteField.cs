/*
 * Reads and writes a field on a MonoBehaviour by name through reflection, so a serialized script
 * reference plus a field name act like a typed value. Each Value access looks the field up again,
 * and the two subclasses fix T to float or int.
 */
using UnityEngine;

[System.Serializable]
public class RemoteField<T>
{
	public MonoBehaviour targetScript;
	public string fieldName;

	/// <summary>
	/// Returns null when no target is set or the type has no instance field with that name, and it
	/// matches both public and non-public fields.
	/// </summary>
	private System.Reflection.FieldInfo GetFieldInfo()
	{
		if (targetScript == null)
		{
			return null;
		}

		System.Type type = targetScript.GetType();
		return type.GetField(fieldName,
			System.Reflection.BindingFlags.Public |
			System.Reflection.BindingFlags.NonPublic |
			System.Reflection.BindingFlags.Instance);
	}

	public T Value
	{
		get
		{
			System.Reflection.FieldInfo fieldInfo = GetFieldInfo();
			
			if (fieldInfo != null)
			{
				object value = fieldInfo.GetValue(targetScript);
				// Unboxing throws if the field's runtime type is not T; for example, reading an
				// int field as float fails.
				return (T)value;
			}
			// Returned when the target is null or the field cannot be found.
			return default(T);
		}
		set
		{
			System.Reflection.FieldInfo fieldInfo = GetFieldInfo();
			
			if (fieldInfo != null)
			{
				// When the field lookup fails, the write is skipped without any error.
				fieldInfo.SetValue(targetScript, value);				
			}
		}
	}
}

[System.Serializable]
public class RemoteFloatHealth : RemoteField<float>
{}

[System.Serializable]
public class RemoteIntHealth : RemoteField<int>
{}
