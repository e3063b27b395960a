/*
 * Binary formatters for nine Spine enums, with one plain and one nullable class for each, all
 * built the same way. A plain formatter writes the member's numeric value as a 4-byte Int32 at the
 * offset and reads it back with an unchecked cast. A nullable formatter writes a one-byte flag at
 * the offset and, only when a value is present, the Int32 at offset + 1; it always accounts for
 * five bytes. The classes share no state, and each width is a constant, so GetLength and the
 * byteSize that Deserialize reports always agree within a class.
 */
namespace ZeroFormatter.DynamicObjectSegments.Spine
{
    using global::Spine;
    
    /// <summary>
    /// Stores a Spine Format as its numeric value in a fixed four-byte slot.
    /// </summary>
    public class FormatFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.Format>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public FormatFormatter()
        {
        }

        public override int? GetLength()
        {
            // This fixed width is the same value that Deserialize reports as byteSize for every
            // input.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.Format value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.Format Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // There is no range check: an Int32 that names no Format member is still returned,
            // cast as it stands.
            return (global::Spine.Format)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Handles Format? in five bytes: a presence flag at offset, followed by the Int32 value at
    /// offset + 1.
    /// </summary>
    public class NullableFormatFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.Format?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableFormatFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.Format? value)
        {
            // The flag is written first so that Deserialize can decide from one byte whether the
            // next four bytes hold a value.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, no Int32 is written, but the method still returns 5, so null and
                // non-null slots have the same width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.Format? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Reading stops at the flag when it is false, and null is returned.
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.Format)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain TextureFilter formatter. The value occupies the four bytes starting at offset.
    /// </summary>
    public class TextureFilterFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TextureFilter>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public TextureFilterFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TextureFilter value)
        {
            // The int cast records the member's number, so renumbering TextureFilter members
            // changes how earlier bytes decode.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.TextureFilter Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // This mirrors Serialize: it reads the Int32 at offset and casts it to TextureFilter
            // without checking that a member is defined.
            return (global::Spine.TextureFilter)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableTextureFilterFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TextureFilter?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableTextureFilterFormatter()
        {
        }

        public override int? GetLength()
        {
            // Five is one flag byte plus the four-byte Int32, and it applies to null values as
            // well.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TextureFilter? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // With offset 0, the flag is in byte 0 and the value in bytes 1 to 4, and the returned
            // 5 is one past byte 4.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.TextureFilter? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag ends the read with null, and the value bytes are not read.
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.TextureFilter)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Serializes TextureWrap as a four-byte Int32 and reports that width from GetLength.
    /// </summary>
    public class TextureWrapFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TextureWrap>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public TextureWrapFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TextureWrap value)
        {
            // This returns the count from WriteInt32, while the nullable form below returns the
            // literal 5 itself.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.TextureWrap Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any Int32 read here becomes a TextureWrap, named member or not, because the enum
            // cast does no validation.
            return (global::Spine.TextureWrap)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// TextureWrap? layout: a presence byte at offset and the Int32 at offset + 1, for a fixed
    /// total of five bytes.
    /// </summary>
    public class NullableTextureWrapFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TextureWrap?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableTextureWrapFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TextureWrap? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // The four value bytes are written only for a present value; value.Value is reached
            // only after this null test.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.TextureWrap? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 on both the null and the non-null path, which matches GetLength.
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.TextureWrap)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain AttachmentType formatter that uses the same fixed four-byte Int32 encoding as each
    /// plain formatter here.
    /// </summary>
    public class AttachmentTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.AttachmentType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AttachmentTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.AttachmentType value)
        {
            // The stored number is the member's underlying value; a member numbered 2, for
            // example, is written as the Int32 2.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.AttachmentType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the four bytes at offset as an Int32 and casts them to AttachmentType
            // unchanged.
            return (global::Spine.AttachmentType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// AttachmentType? formatter that puts a one-byte HasValue flag in front of the Int32.
    /// </summary>
    public class NullableAttachmentTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.AttachmentType?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAttachmentTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // The width is fixed at five, so null and present values occupy identical slots.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.AttachmentType? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // At offset 7, a present value puts the flag at byte 7 and the Int32 in bytes 8 to 11,
            // while a null writes only the flag at byte 7.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.AttachmentType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag is read first, and only when it is true is the Int32 at offset + 1 read and
            // cast.
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.AttachmentType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Converts BlendMode to and from a four-byte Int32 at the given offset.
    /// </summary>
    public class BlendModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.BlendMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public BlendModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.BlendMode value)
        {
            // Only the numeric value is kept, so BlendMode's member numbers are what end up in the
            // bytes.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.BlendMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is always 4, whatever value the bytes hold.
            byteSize = 4;
            return (global::Spine.BlendMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// BlendMode? formatter that writes a HasValue byte before the four-byte value.
    /// </summary>
    public class NullableBlendModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.BlendMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableBlendModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.BlendMode? value)
        {
            // The flag comes from value.HasValue, and the branch below tests the same nullable, so
            // the flag and the written payload cannot disagree.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null BlendMode writes no Int32 and calls only EnsureCapacity before returning
                // the same 5 as the present case.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.BlendMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // null here corresponds to a flag that Serialize wrote as false.
                return null;
            }

            return (global::Spine.BlendMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain TransformMode formatter with a fixed width of four bytes.
    /// </summary>
    public class TransformModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TransformMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public TransformModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TransformMode value)
        {
            // Serialize and Deserialize both use only the bytes from offset to offset + 3.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.TransformMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The Int32 is cast to TransformMode with no check that it names a member.
            return (global::Spine.TransformMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableTransformModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.TransformMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableTransformModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // One flag byte plus four value bytes gives 5, and null values count the same.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.TransformMode? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // At offset 100, a present value fills bytes 100 to 104, and 5 is returned.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.TransformMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag at offset alone decides between null and reading the value from offset + 1.
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.TransformMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Stores PositionMode as the numeric Int32 of its member, four bytes wide.
    /// </summary>
    public class PositionModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.PositionMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PositionModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.PositionMode value)
        {
            // The int cast keeps numbers rather than names, so the wire form depends on
            // PositionMode's member numbering.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.PositionMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any Int32, including one outside the defined members, comes back as a PositionMode.
            return (global::Spine.PositionMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// PositionMode? formatter with a presence flag at offset and the value at offset + 1.
    /// </summary>
    public class NullablePositionModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.PositionMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePositionModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.PositionMode? value)
        {
            // The flag is always written, even for null, so the reader can always find it at
            // offset.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When null, no value bytes are written, but the returned length stays 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.PositionMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            // This read happens only for a true flag, four bytes after the flag byte, starting at
            // offset + 1.
            return (global::Spine.PositionMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain SpacingMode formatter that writes a four-byte Int32 at offset.
    /// </summary>
    public class SpacingModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.SpacingMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public SpacingModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.SpacingMode value)
        {
            // This writes the member's number, and the return value is WriteInt32's reported byte
            // count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.SpacingMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The Int32 is cast back without validation, mirroring the write side.
            return (global::Spine.SpacingMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// SpacingMode? formatter with a fixed five-byte slot: flag first, then the value.
    /// </summary>
    public class NullableSpacingModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.SpacingMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableSpacingModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.SpacingMode? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // At offset 3, the flag is byte 3 and the value bytes 4 to 7.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.SpacingMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Only the flag is read when it is false, and null is returned with byteSize already
            // set to 5.
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.SpacingMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Encodes RotateMode as its numeric value in four bytes.
    /// </summary>
    public class RotateModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.RotateMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public RotateModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.RotateMode value)
        {
            // Only the member's number is stored, so changing RotateMode's numbering changes how
            // existing bytes read.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Spine.RotateMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // An undefined number is still returned as a RotateMode value, since the cast does not
            // check.
            return (global::Spine.RotateMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// RotateMode? formatter, the last nullable pair here, with the same flag-plus-Int32 layout as
    /// the others.
    /// </summary>
    public class NullableRotateModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Spine.RotateMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableRotateModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // The width of 5 holds for null too, matching the byteSize set in Deserialize.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Spine.RotateMode? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // value.Value is read only after this test confirms a value is present.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path writes just the false flag and then returns the full 5 like the
                // present path.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::Spine.RotateMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag yields null, and the Int32 at offset + 1 is read only otherwise.
            if (!hasValue)
            {
                return null;
            }

            return (global::Spine.RotateMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}
