// Stand-in for the Spine engine integration's field attributes (editor pickers for animation,
// bone, slot and attachment names), plus SpineAttachment.GetAttachment, which looks an attachment
// up by a "slot/attachment" or "skin/slot/attachment" path in the data asset's default skin.
using System;
using UnityEngine;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class SpineAttributeBase : PropertyAttribute
    {
    }

    public class SpineAnimation : SpineAttributeBase
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public class SpineBone : SpineAttributeBase
    {
        public SpineBone(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public class SpineSlot : SpineAttributeBase
    {
        public SpineSlot(string startsWith = "", string dataField = "", bool containsBoundingBoxes = false, bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public class SpineAttachment : SpineAttributeBase
    {
        public SpineAttachment(bool currentSkinOnly = true, bool returnAttachmentPath = false, bool placeholdersOnly = false, string slotField = "",
            string dataField = "", string skinField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }

        /// <summary>The attachment named by the path in the asset's default skin, or null.</summary>
        public static Attachment GetAttachment(string attachmentPath, SkeletonDataAsset skeletonDataAsset)
        {
            if (string.IsNullOrEmpty(attachmentPath) || skeletonDataAsset == null) return null;
            var data = skeletonDataAsset.GetSkeletonData(true);
            if (data == null || data.DefaultSkin == null) return null;
            var parts = attachmentPath.Split('/');
            if (parts.Length < 2) return null;
            int first = parts.Length >= 3 ? 1 : 0;
            if (first == 1 && parts[0] != data.DefaultSkin.Name) return null;
            int slotIndex = data.FindSlotIndex(parts[first]);
            if (slotIndex < 0) return null;
            return data.DefaultSkin.GetAttachment(slotIndex, string.Join("/", parts, first + 1, parts.Length - first - 1));
        }
    }
}
