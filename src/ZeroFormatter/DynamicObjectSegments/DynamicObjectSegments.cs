/*
 * Provides fixed-width binary formatters for enumeration types nested in several UI classes,
 * usually as a pair of a plain and a nullable formatter per enum. Each plain formatter stores the
 * enum's numeric value as a 32-bit integer and reads it back with an unchecked cast, declaring a
 * constant length of 4 bytes. Each nullable formatter puts a one-byte presence flag before that
 * integer, giving a constant 5-byte slot whether or not a value is present. The classes hold no
 * fields, so an instance can be reused for any number of reads and writes. Serialize and
 * Deserialize agree on size only through the constants in GetLength and byteSize, which must stay
 * in step with the helpers' writes.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// Formats PropertyBinding.UpdateCondition as its underlying integer in a 4-byte slot;
    /// Serialize, Deserialize and GetLength must all agree on that width.
    /// </summary>
    public class PropertyBinding_UpdateConditionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, PropertyBinding.UpdateCondition>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public PropertyBinding_UpdateConditionFormatter()
        {
        }

        /// <summary>
        /// A non-null length marks the encoding as fixed-size, so surrounding code can compute
        /// where the next field starts without serializing this one; it must equal the byteSize
        /// that Deserialize reports.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, PropertyBinding.UpdateCondition value)
        {
            // The enum is cast to int before writing, so only its number is stored, never its
            // name; renumbering enum members changes what previously stored bytes decode to.
            // WriteInt32's return value is passed back as the count of bytes written.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override PropertyBinding.UpdateCondition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the read so the caller can advance its cursor by 4 to the next field.
            byteSize = 4;
            // The int-to-enum cast does not check that the number names a defined member; a stored
            // 99 comes back as an enum value of 99 rather than failing.
            return (PropertyBinding.UpdateCondition)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable counterpart: a one-byte presence flag at offset, then the 4-byte value at offset +
    /// 1, for a fixed 5-byte slot.
    /// </summary>
    public class NullablePropertyBinding_UpdateConditionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, PropertyBinding.UpdateCondition?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullablePropertyBinding_UpdateConditionFormatter()
        {
        }

        public override int? GetLength()
        {
            // 5 is 1 flag byte plus 4 value bytes; the slot is the same size for null and
            // non-null, so fixed-offset layouts stay valid either way.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, PropertyBinding.UpdateCondition? value)
        {
            // The flag is written in both branches; Deserialize reads it first to decide whether
            // the next four bytes carry a value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Example: with offset 10 the flag sits at byte 10 and the value fills bytes 11 to
                // 14, so the next field begins at 15.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null no integer is written; EnsureCapacity is called instead, and any bytes
                // already present after the flag are left as they are.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Reports 5 in both branches instead of summing the helpers' results, keeping the
            // count equal to GetLength.
            return 5;
        }

        public override PropertyBinding.UpdateCondition? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as 5 even for null so the caller also steps over the value bytes it did not
            // read.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // With the flag false, the four bytes after it are never read, so their content
                // cannot affect the result.
                return null;
            }
            else
            {
                // Same unchecked cast as the plain formatter, reading from offset + 1 to skip the
                // flag byte.
                return (PropertyBinding.UpdateCondition)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Same 4-byte integer encoding, applied to PropertyBinding.Direction.
    /// </summary>
    public class PropertyBinding_DirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, PropertyBinding.Direction>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public PropertyBinding_DirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            // Must match the four bytes Serialize writes and the byteSize Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, PropertyBinding.Direction value)
        {
            // Stores the numeric value of the Direction member at offset; the enum's declared
            // numbers therefore define the stored format.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override PropertyBinding.Direction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed size lets the caller move to offset + 4 without inspecting the data.
            byteSize = 4;
            // Any integer, defined member or not, is returned as a Direction by this cast.
            return (PropertyBinding.Direction)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Direction uses the flag-then-value layout: flag at offset, integer at offset + 1, 5
    /// bytes in total.
    /// </summary>
    public class NullablePropertyBinding_DirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, PropertyBinding.Direction?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullablePropertyBinding_DirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant 5 for both null and non-null values.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, PropertyBinding.Direction? value)
        {
            // The flag occupies the first byte of the slot whatever the value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // The value starts one byte past the flag; writing it at offset would overwrite
                // the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes no integer; only the flag byte is set by this method.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Same constant as GetLength, so callers see one size for the type.
            return 5;
        }

        public override PropertyBinding.Direction? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Assigned before reading so every return path leaves the cursor advance at 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // A false flag yields null without touching the remaining four bytes.
                return null;
            }
            else
            {
                // Reads past the one-byte flag and casts without range checking.
                return (PropertyBinding.Direction)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIBasicSprite.Type as a 4-byte integer.
    /// </summary>
    public class UIBasicSprite_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.Type>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIBasicSprite_TypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant width; a change here must be mirrored in Deserialize's byteSize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.Type value)
        {
            // The cast to int is what gets stored; reordering or renumbering Type members alters
            // how existing bytes are interpreted.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIBasicSprite.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The caller advances by this fixed 4 bytes.
            byteSize = 4;
            // Unchecked cast; undefined numbers pass through unchanged.
            return (UIBasicSprite.Type)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable UIBasicSprite.Type in a 5-byte slot: flag byte, then the integer.
    /// </summary>
    public class NullableUIBasicSprite_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.Type?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIBasicSprite_TypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // One flag byte plus a four-byte integer.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.Type? value)
        {
            // Presence is recorded first so the reader can branch before touching the value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value bytes are at offset + 1 through offset + 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null case: no value is written, so those four bytes keep whatever the buffer
                // already held.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Fixed count regardless of branch.
            return 5;
        }

        public override UIBasicSprite.Type? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed 5 so the cursor skips the value area even when null.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Null is returned purely on the flag; the value bytes are ignored.
                return null;
            }
            else
            {
                // The integer after the flag is cast to Type without validation.
                return (UIBasicSprite.Type)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIBasicSprite.FillDirection as a 4-byte integer.
    /// </summary>
    public class UIBasicSprite_FillDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.FillDirection>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIBasicSprite_FillDirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes, matching Serialize and Deserialize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.FillDirection value)
        {
            // Writes the member's numeric value; the result of WriteInt32 is the returned byte
            // count.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIBasicSprite.FillDirection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Lets the caller step exactly 4 bytes forward.
            byteSize = 4;
            // The cast accepts any stored integer, including values outside the declared members.
            return (UIBasicSprite.FillDirection)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable FillDirection: flag at offset, value at offset + 1, 5 bytes.
    /// </summary>
    public class NullableUIBasicSprite_FillDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.FillDirection?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIBasicSprite_FillDirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            // Same size whether or not a value is present.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.FillDirection? value)
        {
            // The flag byte comes first in the slot.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // The value follows the flag, so it is written one byte later than in the plain
                // formatter.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag is written for null.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Kept equal to GetLength.
            return 5;
        }

        public override UIBasicSprite.FillDirection? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 is reported on both paths so the next field is found at offset + 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // No value bytes are read when absent.
                return null;
            }
            else
            {
                // Reads the integer after the flag and casts it unchecked.
                return (UIBasicSprite.FillDirection)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIBasicSprite.AdvancedType as a 4-byte integer.
    /// </summary>
    public class UIBasicSprite_AdvancedTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.AdvancedType>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIBasicSprite_AdvancedTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed width of one 32-bit integer.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.AdvancedType value)
        {
            // Only the number behind the enum member is stored.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIBasicSprite.AdvancedType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed advance of 4 bytes for the caller.
            byteSize = 4;
            // No check that the integer is a defined AdvancedType.
            return (UIBasicSprite.AdvancedType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable AdvancedType with a leading presence flag, 5 bytes in all.
    /// </summary>
    public class NullableUIBasicSprite_AdvancedTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.AdvancedType?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIBasicSprite_AdvancedTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // 1 + 4 bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.AdvancedType? value)
        {
            // Written unconditionally so readers can always test presence.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Integer stored at offset + 1, right after the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null stores no integer after the flag.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Same fixed count as GetLength.
            return 5;
        }

        public override UIBasicSprite.AdvancedType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported before any read so it holds on both return paths.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // False flag means null; the next four bytes are skipped by the caller.
                return null;
            }
            else
            {
                // Value read from past the flag, cast unchecked.
                return (UIBasicSprite.AdvancedType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIBasicSprite.Flip as a 4-byte integer.
    /// </summary>
    public class UIBasicSprite_FlipFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.Flip>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIBasicSprite_FlipFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4-byte width.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.Flip value)
        {
            // Stores the numeric value of the Flip member.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIBasicSprite.Flip Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Any integer is accepted by this cast.
            return (UIBasicSprite.Flip)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Flip: flag, then integer, 5 bytes.
    /// </summary>
    public class NullableUIBasicSprite_FlipFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIBasicSprite.Flip?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIBasicSprite_FlipFormatter()
        {
        }

        public override int? GetLength()
        {
            // Identical size for null and non-null.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIBasicSprite.Flip? value)
        {
            // Presence flag at the start of the slot.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Integer follows at offset + 1.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null leaves the four value bytes as they were.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Matches GetLength.
            return 5;
        }

        public override UIBasicSprite.Flip? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed 5-byte advance.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Null when the flag is false; value bytes unread.
                return null;
            }
            else
            {
                // Unchecked cast of the integer after the flag.
                return (UIBasicSprite.Flip)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIDrawCall.Clipping as a 4-byte integer.
    /// </summary>
    public class UIDrawCall_ClippingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIDrawCall.Clipping>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIDrawCall_ClippingFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIDrawCall.Clipping value)
        {
            // Stores the member's numeric value at offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIDrawCall.Clipping Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Undefined numbers come back as Clipping values without error.
            return (UIDrawCall.Clipping)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Clipping, flag then value, 5 bytes.
    /// </summary>
    public class NullableUIDrawCall_ClippingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIDrawCall.Clipping?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIDrawCall_ClippingFormatter()
        {
        }

        public override int? GetLength()
        {
            // 1 flag byte plus 4 value bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIDrawCall.Clipping? value)
        {
            // Flag written first on both paths.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value at offset + 1.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No integer written for null.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Same count as GetLength.
            return 5;
        }

        public override UIDrawCall.Clipping? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 on both paths.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Absent value returns null without reading further.
                return null;
            }
            else
            {
                // Reads past the flag and casts unchecked.
                return (UIDrawCall.Clipping)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIRect.AnchorUpdate as a 4-byte integer.
    /// </summary>
    public class UIRect_AnchorUpdateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIRect.AnchorUpdate>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIRect_AnchorUpdateFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4-byte width.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIRect.AnchorUpdate value)
        {
            // Stores the numeric value only.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIRect.AnchorUpdate Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Unchecked cast from the stored integer.
            return (UIRect.AnchorUpdate)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable AnchorUpdate, 5-byte slot with leading flag.
    /// </summary>
    public class NullableUIRect_AnchorUpdateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIRect.AnchorUpdate?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIRect_AnchorUpdateFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant for both cases.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIRect.AnchorUpdate? value)
        {
            // Flag first.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value one byte after the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes the flag only.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Equal to GetLength.
            return 5;
        }

        public override UIRect.AnchorUpdate? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed advance of 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Flag false gives null.
                return null;
            }
            else
            {
                // Integer after the flag, cast unchecked.
                return (UIRect.AnchorUpdate)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIWidget.Pivot as a 4-byte integer.
    /// </summary>
    public class UIWidget_PivotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIWidget.Pivot>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIWidget_PivotFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIWidget.Pivot value)
        {
            // Stores the Pivot member's number.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIWidget.Pivot Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // No range check on the decoded number.
            return (UIWidget.Pivot)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Pivot: flag plus integer, 5 bytes.
    /// </summary>
    public class NullableUIWidget_PivotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIWidget.Pivot?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIWidget_PivotFormatter()
        {
        }

        public override int? GetLength()
        {
            // 1 + 4 bytes regardless of value.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIWidget.Pivot? value)
        {
            // Flag occupies the first byte.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value at offset + 1.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes no integer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Matches GetLength.
            return 5;
        }

        public override UIWidget.Pivot? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 on every path.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Null without reading the value area.
                return null;
            }
            else
            {
                // Cast of the integer after the flag, unchecked.
                return (UIWidget.Pivot)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIWidget.AspectRatioSource as a 4-byte integer.
    /// </summary>
    public class UIWidget_AspectRatioSourceFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIWidget.AspectRatioSource>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIWidget_AspectRatioSourceFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIWidget.AspectRatioSource value)
        {
            // Stores only the numeric value.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIWidget.AspectRatioSource Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Any integer becomes an AspectRatioSource.
            return (UIWidget.AspectRatioSource)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable AspectRatioSource, flag then value, 5 bytes.
    /// </summary>
    public class NullableUIWidget_AspectRatioSourceFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIWidget.AspectRatioSource?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUIWidget_AspectRatioSourceFormatter()
        {
        }

        public override int? GetLength()
        {
            // Same size for null and non-null.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIWidget.AspectRatioSource? value)
        {
            // Flag first on both paths.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value written after the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null: flag only.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Equal to GetLength.
            return 5;
        }

        public override UIWidget.AspectRatioSource? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Null when the flag is false.
                return null;
            }
            else
            {
                // Reads past the flag; unchecked cast.
                return (UIWidget.AspectRatioSource)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UITweener.Method as a 4-byte integer.
    /// </summary>
    public class UITweener_MethodFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UITweener.Method>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UITweener_MethodFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UITweener.Method value)
        {
            // Stores the Method member's number.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UITweener.Method Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Unchecked cast.
            return (UITweener.Method)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Method, 5-byte slot.
    /// </summary>
    public class NullableUITweener_MethodFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UITweener.Method?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUITweener_MethodFormatter()
        {
        }

        public override int? GetLength()
        {
            // 1 + 4 bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UITweener.Method? value)
        {
            // Flag first.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value at offset + 1.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null stores no integer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Matches GetLength.
            return 5;
        }

        public override UITweener.Method? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Absent value gives null.
                return null;
            }
            else
            {
                // Integer after the flag, cast unchecked.
                return (UITweener.Method)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UITweener.Style as a 4-byte integer.
    /// </summary>
    public class UITweener_StyleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UITweener.Style>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UITweener_StyleFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UITweener.Style value)
        {
            // Stores only the numeric value.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UITweener.Style Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // No check against defined Style members.
            return (UITweener.Style)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Style: flag plus integer, 5 bytes.
    /// </summary>
    public class NullableUITweener_StyleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UITweener.Style?>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public NullableUITweener_StyleFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant for both cases.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, UITweener.Style? value)
        {
            // Flag written first.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);

            if (value.HasValue)
            {
                // Value one byte after the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes the flag only.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Equal to GetLength.
            return 5;
        }

        public override UITweener.Style? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 on both paths.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                // Null on a false flag.
                return null;
            }
            else
            {
                // Reads past the flag; unchecked cast.
                return (UITweener.Style)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Encodes UIAnchor.Side as a 4-byte integer, using the same layout as the other plain
    /// formatters.
    /// </summary>
    public class UIAnchor_SideFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, UIAnchor.Side>
        where TTypeResolver : Formatters.ITypeResolver, new()
    {
        public UIAnchor_SideFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, UIAnchor.Side value)
        {
            // Stores the Side member's numeric value.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override UIAnchor.Side Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances by 4.
            byteSize = 4;
            // Any stored integer is returned as a Side.
            return (UIAnchor.Side)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
