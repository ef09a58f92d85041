/*
 * Supplies licenses for component types from a process-wide cache of LicenseRecord objects keyed
 * by Type, which SetLicenseInfo fills; RegisterAssembly adds assemblies to search, and both must
 * run before GetLicense can find anything. At design time GetLicense saves the cached record's
 * key, encrypted if the record asks for it, into the license context. At run time it takes the key
 * already saved in the context or, failing that, the key in embedded .licenses resources, read
 * through a binder that accepts only a short list of core types. Any exception inside GetLicense
 * yields null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace AliasEditor
{
    [ComVisible(false)]
    internal class CachedLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Static, so it is shared by every provider instance; the Hashtable indexer gives null for
        /// a type never registered.
        /// </summary>
        internal static Hashtable LicenseCache = new Hashtable();
        /// <summary>
        /// Searched in registration order; ArrayList keeps duplicates, so an assembly registered
        /// twice is read twice.
        /// </summary>
        internal static ArrayList LicenseAssemblies = new ArrayList();

        private sealed class LicenseResourceBinder : SerializationBinder
        {
            private static readonly HashSet<string> AllowedTypes = new HashSet<string>
            {
                "System.Object",
                "System.Object[]",
                "System.String",
                "System.Collections.Hashtable",
                "System.OrdinalComparer",
                "System.CultureAwareComparer",
                "System.Collections.CaseInsensitiveComparer",
                "System.Collections.CaseInsensitiveHashCodeProvider",
                "System.Globalization.CompareInfo",
                "System.Globalization.TextInfo"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Both tests must pass, so an allowed type name coming from any assembly other
                // than mscorlib is still rejected.
                if (assemblyName != null && assemblyName.StartsWith("mscorlib,", StringComparison.Ordinal) && AllowedTypes.Contains(typeName))
                {
                    return Type.GetType(typeName + ", " + assemblyName);
                }
                // This escapes Deserialize and ends in GetLicense's catch, so one resource holding
                // any other type makes the whole call return null.
                throw new SerializationException("Unexpected type in license resource.");
            }
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            try
            {
                LicenseRecord licenseInfo = null;
                // The as-cast also gives null when the stored value is not a LicenseRecord.
                licenseInfo = LicenseCache[type] as LicenseRecord;
                if (context.UsageMode == LicenseUsageMode.Designtime)
                {
                    if (licenseInfo == null)
                    {
                        return null;
                    }
                    if (ByteUtilities.IsNullOrEmpty(licenseInfo.LicenseKey))
                    {
                        // The key is generated in place on the cached record, so later calls reuse
                        // it instead of generating another.
                        licenseInfo.GenerateKey();
                    }
                    string licenseKey = licenseInfo.IsKeyEncrypted ? licenseInfo.GetEncryptedKey() : licenseInfo.LicenseKey;
                    // Stores the key against this type in the context, which is what the
                    // design-time path exists to do.
                    context.SetSavedLicenseKey(type, licenseKey);
                    return new WrappedLicense(licenseInfo);
                }
                // Run-time path: a key the context already holds for this type takes priority over
                // the embedded resources.
                string savedLicenseKey = context.GetSavedLicenseKey(type, null);
                if (!ByteUtilities.IsNullOrEmpty(savedLicenseKey))
                {
                    // This overwrites the key on the shared cached record, so later calls for the
                    // same type see it too.
                    licenseInfo.LicenseKey = savedLicenseKey;
                }
                else
                {
                    // The loop never breaks, so when several resources hold a key for the type,
                    // the last one read wins.
                    foreach (Assembly assembly in LicenseAssemblies)
                    {
                        foreach (string text2 in assembly.GetManifestResourceNames())
                        {
                            if (text2.ToLower().EndsWith(".licenses"))
                            {
                                Stream manifestResourceStream = assembly.GetManifestResourceStream(text2);
                                if (manifestResourceStream != null)
                                {
                                    IFormatter formatter = new BinaryFormatter();
                                    formatter.Binder = new LicenseResourceBinder();
                                    // The resource is expected to be an object array whose second
                                    // element maps assembly-qualified type names to key strings.
                                    object[] array = formatter.Deserialize(manifestResourceStream) as object[];
                                    manifestResourceStream.Close();
                                    if (array != null)
                                    {
                                        // A second element that is not a Hashtable throws here,
                                        // and the call returns null through the catch.
                                        Hashtable hashtable = (Hashtable)array[1];
                                        savedLicenseKey = hashtable[type.AssemblyQualifiedName] as string;
                                        if (!ByteUtilities.IsNullOrEmpty(savedLicenseKey))
                                        {
                                            licenseInfo.LicenseKey = savedLicenseKey;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A license is returned even when no key was found anywhere, wrapping the record
                // with whatever key it already had.
                return new WrappedLicense(licenseInfo);
            }
            catch
            {
            }
            return null;
        }

        public static void RegisterAssembly(Assembly assembly)
        {
            LicenseAssemblies.Add(assembly);
        }

        public static void SetLicenseInfo(Type type, LicenseRecord licenseInfo)
        {
            LicenseCache[type] = licenseInfo;
        }

        public static LicenseRecord GetLicenseInfo(Type type)
        {
            return LicenseCache[type] as LicenseRecord;
        }
    }
}
