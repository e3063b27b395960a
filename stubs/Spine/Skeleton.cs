// Stand-in for the Spine runtime's skeleton model, without art: SkeletonData (bones, slots,
// animations and a default skin, all given by name), the Skeleton posed from it (bones, slots with
// their current attachment, a tint colour, FlipX), Skin and Attachment, and ExposedList (whose
// Items array here always has exactly Count elements).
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

        public ExposedList(int capacity)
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
        public BoneData(int index, string name, BoneData parent)
        {
            Index = index;
            Name = name;
            Parent = parent;
        }

        public int Index { get; private set; }
        public string Name { get; private set; }
        public BoneData Parent { get; private set; }
    }

    public class SlotData
    {
        public SlotData(int index, string name, BoneData boneData)
        {
            Index = index;
            Name = name;
            BoneData = boneData;
        }

        public int Index { get; private set; }
        public string Name { get; private set; }
        public BoneData BoneData { get; private set; }

        /// <summary>The attachment the slot shows in the setup pose (looked up in the default skin).</summary>
        public string AttachmentName { get; set; }
    }

    public abstract class Attachment
    {
        protected Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class RegionAttachment : Attachment
    {
        public RegionAttachment(string name) : base(name)
        {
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

        public void AddAttachment(int slotIndex, string name, Attachment attachment)
        {
            attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
        }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment a;
            return name != null && attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out a) ? a : null;
        }
    }

    public class SkeletonData
    {
        public string Name { get; set; }
        public ExposedList<BoneData> Bones { get; private set; } = new ExposedList<BoneData>();
        public ExposedList<SlotData> Slots { get; private set; } = new ExposedList<SlotData>();
        public ExposedList<Animation> Animations { get; private set; } = new ExposedList<Animation>();
        public Skin DefaultSkin { get; set; } = new Skin("default");

        public BoneData FindBone(string boneName)
        {
            foreach (var b in Bones)
                if (b.Name == boneName) return b;
            return null;
        }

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
        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            Data = data;
            Skeleton = skeleton;
            Parent = parent;
        }

        public BoneData Data { get; private set; }
        public Skeleton Skeleton { get; private set; }
        public Bone Parent { get; private set; }

        public override string ToString()
        {
            return Data.Name;
        }
    }

    public class Slot
    {
        public Slot(SlotData data, Bone bone)
        {
            Data = data;
            Bone = bone;
        }

        public SlotData Data { get; private set; }
        public Bone Bone { get; private set; }
        public Attachment Attachment { get; set; }
        public float R = 1f, G = 1f, B = 1f, A = 1f;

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
                Bones.Add(new Bone(bd, this, bd.Parent == null ? null : Bones.Items[bd.Parent.Index]));
            Slots = new ExposedList<Slot>();
            foreach (var sd in data.Slots)
                Slots.Add(new Slot(sd, sd.BoneData == null ? null : Bones.Items[sd.BoneData.Index]));
            SetSlotsToSetupPose();
        }

        public SkeletonData Data { get; private set; }
        public ExposedList<Bone> Bones { get; private set; }
        public ExposedList<Slot> Slots { get; private set; }
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }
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
            SetSlotsToSetupPose();
        }

        public void SetSlotsToSetupPose()
        {
            for (int i = 0; i < Slots.Count; i++)
            {
                var slot = Slots.Items[i];
                slot.R = slot.G = slot.B = slot.A = 1f;
                slot.Attachment = Data.DefaultSkin == null ? null : Data.DefaultSkin.GetAttachment(i, slot.Data.AttachmentName);
            }
        }
    }
}
