/*
 * Stores RTE objects under their package path so that each path yields one object, and builds
 * those paths from the DDObject tree. GetPackagePath climbs parents collecting names until it
 * reaches a group-kind object or the root. It then asks GetGroupPackagePath for the prefix, which
 * either uses a Package value from a GroupInfo child or derives one from the group names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.RteView.RteViewEntities;
using torneTec.TargetLink.DDAPI;
using torneTec.TargetLink.RteCodeGenerator.Messages;

namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
    /// <summary>
    /// The class RteObjectDictionary implements a lookup and storage container for reuseable RTE objects 
    /// in order to avoid the double creation of objects, and to provide them attached to the final RTE package.
    /// </summary>
    class RteObjectDictionary
    {
        private Dictionary<string, RteNamedObject> rteObjectDictionary = new Dictionary<string, RteNamedObject>();
                
        /// <summary>
        /// The first object stored for a path wins; a second add with the same path leaves the
        /// stored one in place and returns false.
        /// </summary>
        internal bool AddRteObject(string packagePath, RteNamedObject rteNamedObject)
        {
            if (rteObjectDictionary.ContainsKey(packagePath))
            {
                return false;
            }
            else
            {
                rteObjectDictionary.Add(packagePath, rteNamedObject);
                return true;
            }
        }

        /// <summary>
        /// Returns the object stored under the package path, or null when none is stored.
        /// </summary>
        internal RteNamedObject GetRteObject(string packagePath)
        {
            RteNamedObject rteNamedObject;
            rteObjectDictionary.TryGetValue(packagePath, out rteNamedObject);
            return rteNamedObject;
        }

        /// <summary>
        /// Matches the exact runtime type only, so objects of a subclass of T are not returned.
        /// </summary>
        internal IEnumerable<RteNamedObject> GetDemandedObjects<T>() where T : RteNamedObject
        {
            return rteObjectDictionary.Values.Where(c => c.GetType() == typeof(T));
        }
                
        /// <summary>
        /// Returns the path of a DDObject. If the DDObject is a package (stored in a Group), it determines the appropriate parent package path (the name is read from the GroupInfo).
        /// </summary>
        /// <param name="dsddObject"></param>
        /// <returns></returns>
        internal static string GetPackagePath(DDObject dsddObject)
        {
            string packagePath = string.Empty;

            // check if dsddObject is package and find appropriate package path

            while (dsddObject != null && 
                        ( dsddObject.Handle != dsddObject.ParentHandle)
                          && 
                        (!IsGroupObject(dsddObject))
                        )
            {
                // Calibration-access and module objects are climbed through but add no segment to
                // the path.
                if (dsddObject.ObjectKind != ObjectKindEnum.OBJ_KIND_CALIBRATION_ACCESS &&
                    dsddObject.ObjectKind != ObjectKindEnum.OBJ_KIND_MODULE)
                {
                    packagePath = dsddObject.Name + "/" + packagePath;
                }
                dsddObject = dsddObject.Parent;
            }

            // Example: object Sig under Iface under a group whose prefix is /Pkg: the loop yields
            // "Iface/Sig/", the group prefix makes "/Pkg/Iface/Sig/", and the trim gives
            // "/Pkg/Iface/Sig".
            if (IsGroupObject(dsddObject))
            {
                packagePath = GetGroupPackagePath(dsddObject) + "/" + packagePath;
            }

            // Trimming drops the trailing slash left by the prepend step, so the result starts
            // with one slash; with no segments it is just "/".
            return "/" + packagePath.Trim('/');
        }

        private static bool IsGroupObject(DDObject dsddObject)
        {
            if (dsddObject == null)
                return false;
            // These kinds end the upward walk in GetPackagePath.
            switch (dsddObject.ObjectKind)
            {
                case ObjectKindEnum.OBJ_KIND_IMPLEMENTATION:
                case ObjectKindEnum.OBJ_KIND_LOCKED:
                case ObjectKindEnum.OBJ_KIND_REQUIREMENT:
                case ObjectKindEnum.OBJ_KIND_RESTRICTION:
                case ObjectKindEnum.OBJ_KIND_USER_DATA_TYPE:
                case ObjectKindEnum.OBJ_KIND_AUTOSAR_PACKAGE:
                case ObjectKindEnum.OBJ_KIND_DATA_STORE_CONTAINER:
                case ObjectKindEnum.AutosarClientType:
                case ObjectKindEnum.ServerReference:
                    return true;
            }
            return false;
        }

        private static string GetGroupPackagePath(DDObject dsddObjectGroup)
        {
            string packagePath = string.Empty;

            ushort errorCode = Constants._NO_ERROR_CODE;
            bool packageNameFound = false;

            ObjectKindEnum objectKind = dsddObjectGroup.ObjectKind;

            List<string> paths = new List<string>();

            packagePath = string.Empty;

            // Climbs only while the parent has the same kind as the starting group, and stops
            // after the first one that supplies a Package value.
            for (DDObject ddo = dsddObjectGroup; ddo.ObjectKind == objectKind && !packageNameFound; ddo = ddo.Parent)
            {

                DDObject dsddObjectGroupInfo = ddo.GetChildByPath("GroupInfo", true);

                if (dsddObjectGroupInfo != null)
                {
                    string package = null;
                    errorCode = dsddObjectGroupInfo.ReadStringFromDDK("Package", ref package, 0);

                    if (errorCode == 0)
                    {
                        // A value made only of slashes counts as empty, so that group contributes
                        // its own name instead.
                        if (!string.IsNullOrEmpty(package.Trim('/')))
                        {
                            packageNameFound = true;
                            paths.Add(package);
                        }
                    }
                }

                if (!packageNameFound)
                {
                    paths.Add(ddo.Name);

                }
            }

            if (paths.Count > 0)
            {
                // Names were collected innermost first; reversing puts the outermost first for
                // joining.
                paths.Reverse();
            }
            

            // Example: group A without a Package value under same-kind B with Package "/Root/Sub"
            // gives ["A", "/Root/Sub"], which is reversed and joined as "/Root/Sub/A".
            if (packageNameFound)
            {
                packagePath = String.Join("/", paths);
            }
            else if (paths.Count == 1)
            {
                // A lone group with no Package value uses the configured default package path
                // instead of its own name.
                packagePath = DefaultValueServer.GetServer().DefaultPackagePath;
            }
            else if (paths.Count > 1)
            {
                // The outermost same-kind group name is dropped: names A, B, C collected from the
                // inside out become "/B/A".
                paths.RemoveAt(0);
                packagePath = String.Join("/", paths);
            }
            else
            {
                new InternalErrorOccuredErrorMessage(dsddObjectGroup, "IE025", "ExportPackageServer: Unkown strategy for building the package path.").Submit();
            }

            return "/" + packagePath.Trim('/');
        }
   
    }
}
