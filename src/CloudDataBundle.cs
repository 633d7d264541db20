using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

/**
 * A data class that holds all user information + settings
 * All new data types should be referenced in this class
 * Example: Cash = 69
 */

[Serializable]
public class CloudDataBundle
{
    // Google Play Games Settings
    public GSettings gSettings;

    /**
	 * This function will merge the data bundle provided with
	 * the user's current settings. From the dev's perspective,
	 * the values on the bundle will overwrite the values on current settings. Logic is not required to
	 * retain the bundle's most recent values.
	 * 
	 * @param bundle The data bundle to merge with the current settings
	 */
	public static bool MergeData(CloudDataBundle bundle)
    {
        // A null bundle leaves the current settings untouched and reports failure.
        if (bundle == null)
        {
            return false;
        }

        // Simple replacement on GSettings, but can be modified for use in your particular game
        GSettings.instance = bundle.gSettings;
        // A bundle only exists after a cloud sign-in, so automatic login is forced on before
        // saving.
        GSettings.instance.gPlayAutomaticLogin = true; // set to true since there is a bundle

        // Save the settings
        SaveAndLoad.SaveSettings();

        return true;
    }

    /**
	 * This function will return the user's current values in a
	 * CloudDataBundle object. Does not include username, user ID,
	 * email, or auth token. These fields are handled by their own
	 * service managers / data tables
	 * 
	 * @return CloudDataBundle containing the current user instance values
	 */
	public static CloudDataBundle GetCurrentDataBundle()
    {
        // The bundle holds a reference to the live settings, not a snapshot.
        CloudDataBundle bundle = new CloudDataBundle
        {
            gSettings = GSettings.instance
        };
        return bundle;
    }

    /**
	 * This function will serialize the CloudDataBundle object into
	 * a byte array that can be sent for transmition to Firebase's
	 * cloud servers
	 * 
	 * @return Array of bytes representing a cloud data bundle
	 */
	public static byte[] SerializeBundle(CloudDataBundle bundle)
    {
        // The serialized type names must resolve through the binder in DeserializeBundle when read
        // back.
        BinaryFormatter bFormatter = new BinaryFormatter();
        using (MemoryStream memStream = new MemoryStream())
        {

            bFormatter.Serialize(memStream, bundle);
            return memStream.ToArray();
        }
    }

    /**
	 * This function will deserialize a byte array into a CloudDataBundle
	 * object that can be merged with the user's current settings. The null
	 * and zero length checks are for debugging and bug handling
	 * 
	 * @param byte array representation of the CloudDataBundle object
	 */
	public static CloudDataBundle DeserializeBundle(byte[] data)
    {
        CloudDataBundle value;

        // Empty or null data yields null rather than an exception, matching the failure return of
        // a bad payload.
        if (data == null || data.Length == 0)
        {
            Debug.Log("Empty/Null byte array provided");
            return null;
        }

        using (MemoryStream memStream = new MemoryStream(data))
        {
            try
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                // Every type named in the stream passes through the binder, so unknown or
                // disallowed types abort deserialization.
                bFormatter.Binder = new BundleBinder();
                value = (CloudDataBundle)bFormatter.Deserialize(memStream);
                return value;
            }
            catch (Exception e)
            {
                // Any failure, including a rejected type or a wrong cast, is logged and turns into
                // a null return.
                Debug.LogError("Deserialization Error on CloudDataBundle: " + e.Message);
            }
        }

        return null;
    }

    // Only lets the game's own types and plain data types through deserialization
    private sealed class BundleBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // An unresolvable type name comes back null and is rejected the same as a disallowed
            // one.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Type not allowed in CloudDataBundle: " + typeName);
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays and generic types are allowed only when every element or argument type is
            // allowed.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            // Delegates are refused outright, even from the game's own assembly.
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
            }
            // Everything from this game's assembly passes; from the core library only primitives,
            // enums, string, decimal, DateTime and generic collections pass.
            if (type.Assembly == typeof(CloudDataBundle).Assembly)
                return true;
            if (type.Assembly == typeof(object).Assembly)
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type.Namespace == "System.Collections.Generic";
            return false;
        }
    }
}
