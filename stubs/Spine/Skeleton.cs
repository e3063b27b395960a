// Stand-in for the Spine runtime's skeleton model, without art: SkeletonData (bones, slots,
// animations and a default skin), the Skeleton posed from it (bones, slots, a tint colour), Skin
// and Attachment, and ExposedList (whose Items array here always has exactly Count elements).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public ExposedList()
        {
        }

        public void Add(T item)
        {
            Array.Resize(ref Items, Count + 1);
            Items[Count++] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return Items[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class BoneData
    {
        public string Name { get; }
    }

    public class SlotData
    {
        public string Name { get; }

        /// <summary>The attachment the slot shows in the setup pose (looked up in the default skin).</summary>
        public string AttachmentName { get; }
    }

    public abstract class Attachment
    {
        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Skin
    {
        private readonly Dictionary<KeyValuePair<int, string>, Attachment> attachments = new Dictionary<KeyValuePair<int, string>, Attachment>();

        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment a;
            // Nothing ever fills this dictionary, so this stub always returns null, unlike Spine,
            // where a skin returns the attachments added to it.
            return name != null && attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out a) ? a : null;
        }
    }

    public class SkeletonData
    {
        public ExposedList<BoneData> Bones { get; } = new ExposedList<BoneData>();
        public ExposedList<SlotData> Slots { get; } = new ExposedList<SlotData>();
        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();
        public Skin DefaultSkin { get; } = new Skin("default");

        public int FindSlotIndex(string slotName)
        {
            for (int i = 0; i < Slots.Count; i++)
                if (Slots.Items[i].Name == slotName) return i;
            return -1;
        }

        public Animation FindAnimation(string animationName)
        {
            foreach (var a in Animations)
                if (a.Name == animationName) return a;
            return null;
        }
    }

    public class Bone
    {
        public Bone(BoneData data)
        {
            Data = data;
        }

        public BoneData Data { get; private set; }

        public override string ToString()
        {
            return Data.Name;
        }
    }

    public class Slot
    {
        public Slot(SlotData data)
        {
            Data = data;
        }

        public SlotData Data { get; private set; }
        /// <summary>
        /// The attachment is dropped in this stub, unlike Spine, where the slot keeps it as its
        /// current attachment.
        /// </summary>
        public Attachment Attachment { set { } }

        public override string ToString()
        {
            return Data.Name;
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            Data = data;
            Bones = new ExposedList<Bone>();
            foreach (var bd in data.Bones)
                Bones.Add(new Bone(bd));
            Slots = new ExposedList<Slot>();
            foreach (var sd in data.Slots)
                Slots.Add(new Slot(sd));
            SetSlotsToSetupPose();
        }

        public SkeletonData Data { get; private set; }
        public ExposedList<Bone> Bones { get; private set; }
        public ExposedList<Slot> Slots { get; private set; }
        /// <summary>
        /// FlipX is ignored here, unlike Spine, where setting it mirrors the skeleton horizontally.
        /// </summary>
        public bool FlipX { set { } }
        public float R = 1f, G = 1f, B = 1f, A = 1f;

        public Bone FindBone(string boneName)
        {
            foreach (var b in Bones)
                if (b.Data.Name == boneName) return b;
            return null;
        }

        public Slot FindSlot(string slotName)
        {
            foreach (var s in Slots)
                if (s.Data.Name == slotName) return s;
            return null;
        }

        public void SetToSetupPose()
        {
            // Only slots are reset in this stub; Spine's SetToSetupPose also returns every bone to
            // its setup transform.
            SetSlotsToSetupPose();
        }

        public void SetSlotsToSetupPose()
        {
            for (int i = 0; i < Slots.Count; i++)
            {
                var slot = Slots.Items[i];
                slot.Attachment = Data.DefaultSkin == null ? null : Data.DefaultSkin.GetAttachment(i, slot.Data.AttachmentName);
            }
        }
    }
}
