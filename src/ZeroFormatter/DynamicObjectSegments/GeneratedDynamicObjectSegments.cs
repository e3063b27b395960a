/*
 * Converts a set of enum types, mostly in plain and nullable pairs, to and from fixed-size slots
 * in a byte buffer through BinaryUtil. A plain formatter stores the enum's underlying integer in
 * four bytes. A nullable formatter puts a one-byte presence flag in front of that integer, making
 * a five-byte slot. Each formatter states its size three ways: GetLength, the value Serialize
 * returns, and the byteSize that Deserialize reports. These must agree so a caller can step from
 * one field to the next. No class holds any fields, so every call depends only on its arguments
 * and the buffer.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
#pragma warning disable CS0618 // Type or member is obsolete

namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// Nullable form of UIRoot.Constraint in a five-byte slot: a boolean flag at offset, then the
    /// integer value in the four bytes after it.
    /// </summary>
    public class NullableUIRoot_ConstraintFormatter<TTypeResolver> : Formatter<TTypeResolver, UIRoot.Constraint?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableUIRoot_ConstraintFormatter()
        {
        }
        /// <summary>
        /// A fixed answer of 5 matches both Serialize's return value and Deserialize's byteSize,
        /// whether or not a value is present.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, UIRoot.Constraint? value)
        {
            // The flag is written in both branches, because it is the only byte Deserialize checks
            // before deciding whether to read the integer.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // The cast to int below runs only when HasValue is true; converting an empty nullable
            // enum to int would throw InvalidOperationException.
            if (value.HasValue)
            {
                // offset + 1 places the integer in the last four bytes of the slot, right
                // after the one-byte flag. For example, with offset 10 the flag goes at 10, the
                // integer fills 11 to 14, and the next field starts at 15.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // With no value, no integer is written, so EnsureCapacity is what grows the buffer
                // past the flag byte; the four integer bytes keep whatever the buffer already
                // held.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The result is 5 in both branches rather than WriteInt32's count of 4, so it covers
            // the flag byte as well.
            return 5;
        }
        public override UIRoot.Constraint? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the flag is read, so a null also reports 5 and the caller
            // skips the unused integer bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A null returns without reading offset + 1 onward, so the content of those four bytes
            // never matters for a missing value.
            if (!hasValue) return null;
            // The enum cast does not check the integer, so a stored number with no named member
            // still comes back as that number.
            return (UIRoot.Constraint)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain UIStretch.Style stored as its integer in exactly four bytes; there is no marker, so
    /// every integer read back counts as a value.
    /// </summary>
    public class UIStretch_StyleFormatter<TTypeResolver> : Formatter<TTypeResolver, UIStretch.Style> where TTypeResolver : ITypeResolver, new()
    {
        public UIStretch_StyleFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, UIStretch.Style value)
        {
            // The returned count comes from WriteInt32 and is 4. For example, at offset 20 the
            // bytes 20 to 23 are written and the next field starts at 24.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override UIStretch.Style Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize does not depend on the bytes read, which keeps it equal to GetLength.
            byteSize = 4;
            return (UIStretch.Style)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable UIStretch.Style in the flag-then-integer layout. For example, writing null at
    /// offset 0 sets byte 0 to false, grows the buffer and returns 5; reading it back finds false,
    /// returns null and reports 5.
    /// </summary>
    public class NullableUIStretch_StyleFormatter<TTypeResolver> : Formatter<TTypeResolver, UIStretch.Style?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableUIStretch_StyleFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, UIStretch.Style? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // This write happens only after HasValue is confirmed, so the cast to int is
                // always given a value.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // This keeps the five-byte slot backed by the buffer even though only the flag was
                // written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override UIStretch.Style? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // The integer is read from offset + 1, the position Serialize used, so that it skips
            // the flag.
            return (UIStretch.Style)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain UITextList.Style written as a four-byte integer, with sizes fixed at 4 in all three
    /// places.
    /// </summary>
    public class UITextList_StyleFormatter<TTypeResolver> : Formatter<TTypeResolver, UITextList.Style> where TTypeResolver : ITypeResolver, new()
    {
        public UITextList_StyleFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, UITextList.Style value)
        {
            // The cast to int passes the enum's underlying number straight through, so the stored
            // bytes hold that number.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override UITextList.Style Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any integer; an unnamed value is returned as is rather than
            // rejected.
            return (UITextList.Style)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable UITextList.Style: a presence byte followed by the integer, five bytes in total.
    /// </summary>
    public class NullableUITextList_StyleFormatter<TTypeResolver> : Formatter<TTypeResolver, UITextList.Style?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableUITextList_StyleFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, UITextList.Style? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // Writing a present value of, say, 2 at offset 8 puts true in byte 8 and the integer
            // in bytes 9 to 12; the return of 5 points the next field at 13.
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null branch still reserves the whole slot, so the next field's offset is the
                // same as when a value is present.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override UITextList.Style? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reporting 5 for both outcomes keeps the caller's offset arithmetic the same whether
            // or not a value was stored.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (UITextList.Style)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Stores an ActionTypeEnum as a four-byte integer with a fixed length of 4.
    /// </summary>
    public class ActionTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, ActionTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// There are no fields to set, so a new instance behaves the same as any other.
        /// </summary>
        public ActionTypeEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, ActionTypeEnum value)
        {
            // The count returned here, 4, is the same as GetLength and as the byteSize from
            // Deserialize.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override ActionTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the four bytes at offset, the position Serialize wrote to, with no flag in
            // front.
            return (ActionTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// This is the optional form of ActionTypeEnum. It uses five bytes, with the flag first.
    /// </summary>
    public class NullableActionTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, ActionTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableActionTypeEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, ActionTypeEnum? value)
        {
            // The flag comes first so that Deserialize can return null after reading one byte.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Reserving offset through the end of the slot here keeps the returned 5
                // consistent with the bytes the buffer provides.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override ActionTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // Reached only when the flag is true; the integer is taken from the four bytes after
            // the flag.
            return (ActionTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain HandlerEnum kept as a four-byte integer.
    /// </summary>
    public class HandlerEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, HandlerEnum> where TTypeResolver : ITypeResolver, new()
    {
        public HandlerEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, HandlerEnum value)
        {
            // Whatever value is passed in is written; Serialize does not check that the value is a
            // named member.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override HandlerEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A fixed size of 4, whatever the value, lets fields that follow be placed at fixed
            // offsets.
            byteSize = 4;
            return (HandlerEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable HandlerEnum stored as a flag byte plus a four-byte integer.
    /// </summary>
    public class NullableHandlerEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, HandlerEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableHandlerEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, HandlerEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The offset is shifted by 1 so that the integer does not overwrite the flag byte
                // written just before.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // No integer is written for null, but the buffer is still made large enough for
                // the slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override HandlerEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag means null, and the integer bytes are not read.
            if (!hasValue) return null;
            return (HandlerEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain MobileTypeEnum, four bytes holding the enum's integer.
    /// </summary>
    public class MobileTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, MobileTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public MobileTypeEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, MobileTypeEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override MobileTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored integer becomes a MobileTypeEnum, named or not.
            return (MobileTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable MobileTypeEnum using the five-byte flag-and-integer slot.
    /// </summary>
    public class NullableMobileTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, MobileTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableMobileTypeEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, MobileTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The explicit cast from the nullable value is reached only when HasValue is true.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The return value counts the flag byte too, which is why it is 5 and not 4.
            return 5;
        }
        public override MobileTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 even for null, matching what Serialize returned.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (MobileTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain LoginErrorEnum written as a four-byte integer.
    /// </summary>
    public class LoginErrorEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, LoginErrorEnum> where TTypeResolver : ITypeResolver, new()
    {
        public LoginErrorEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, LoginErrorEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override LoginErrorEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The value is read straight from offset; this form has no null marker.
            return (LoginErrorEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable LoginErrorEnum: presence flag first, integer after it.
    /// </summary>
    public class NullableLoginErrorEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, LoginErrorEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLoginErrorEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, LoginErrorEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null path writes only the flag byte and then makes sure the buffer still
                // covers the slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override LoginErrorEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // The integer comes from offset + 1, the same position Serialize used.
            return (LoginErrorEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain Net.Status stored as its four-byte integer.
    /// </summary>
    public class Net_StatusFormatter<TTypeResolver> : Formatter<TTypeResolver, Net.Status> where TTypeResolver : ITypeResolver, new()
    {
        public Net_StatusFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, Net.Status value)
        {
            // WriteInt32's return value of 4 is passed on as this method's byte count.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override Net.Status Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (Net.Status)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Net.Status in five bytes, with the flag first.
    /// </summary>
    public class NullableNet_StatusFormatter<TTypeResolver> : Formatter<TTypeResolver, Net.Status?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableNet_StatusFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, Net.Status? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer is written only for a present value, after the flag byte.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override Net.Status? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // Reached only when the flag is true.
            return (Net.Status)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain Net.eNetError stored as a four-byte integer with a fixed length.
    /// </summary>
    public class Net_eNetErrorFormatter<TTypeResolver> : Formatter<TTypeResolver, Net.eNetError> where TTypeResolver : ITypeResolver, new()
    {
        public Net_eNetErrorFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, Net.eNetError value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override Net.eNetError Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast does not check the range, so an unnamed error number is kept as it is.
            return (Net.eNetError)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Net.eNetError: one flag byte, then four bytes of integer.
    /// </summary>
    public class NullableNet_eNetErrorFormatter<TTypeResolver> : Formatter<TTypeResolver, Net.eNetError?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableNet_eNetErrorFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, Net.eNetError? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // This keeps the buffer long enough for the full slot when only the flag is
                // written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override Net.eNetError? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (Net.eNetError)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain BGMusic.BGMType, a four-byte integer.
    /// </summary>
    public class BGMusic_BGMTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, BGMusic.BGMType> where TTypeResolver : ITypeResolver, new()
    {
        public BGMusic_BGMTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, BGMusic.BGMType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override BGMusic.BGMType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The four bytes at offset are read with no flag check.
            return (BGMusic.BGMType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable BGMusic.BGMType stored as flag plus integer.
    /// </summary>
    public class NullableBGMusic_BGMTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, BGMusic.BGMType?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableBGMusic_BGMTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, BGMusic.BGMType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null branch reserves the slot so that the fixed return of 5 matches the
                // buffer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override BGMusic.BGMType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (BGMusic.BGMType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain BGMusic.FadeInOutEnum written as four bytes.
    /// </summary>
    public class BGMusic_FadeInOutEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, BGMusic.FadeInOutEnum> where TTypeResolver : ITypeResolver, new()
    {
        public BGMusic_FadeInOutEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, BGMusic.FadeInOutEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override BGMusic.FadeInOutEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (BGMusic.FadeInOutEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable BGMusic.FadeInOutEnum, five bytes with the flag first.
    /// </summary>
    public class NullableBGMusic_FadeInOutEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, BGMusic.FadeInOutEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableBGMusic_FadeInOutEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, BGMusic.FadeInOutEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override BGMusic.FadeInOutEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // The integer read here starts one byte past the flag.
            return (BGMusic.FadeInOutEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain LogLevel stored as its four-byte integer.
    /// </summary>
    public class LogLevelFormatter<TTypeResolver> : Formatter<TTypeResolver, LogLevel> where TTypeResolver : ITypeResolver, new()
    {
        public LogLevelFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, LogLevel value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override LogLevel Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (LogLevel)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable LogLevel with a flag byte followed by the integer.
    /// </summary>
    public class NullableLogLevelFormatter<TTypeResolver> : Formatter<TTypeResolver, LogLevel?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLogLevelFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, LogLevel? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override LogLevel? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 is reported before the flag is checked, so a null still advances the caller past
            // the whole slot.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (LogLevel)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain MapType, four bytes holding its integer.
    /// </summary>
    public class MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, MapType> where TTypeResolver : ITypeResolver, new()
    {
        public MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, MapType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable MapType in the five-byte flag-and-integer layout.
    /// </summary>
    public class NullableMapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, MapType?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableMapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, MapType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // With no value, only the flag is written, and the buffer is grown to cover the
                // rest of the slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override MapType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Plain ShareReasonEnum stored as a four-byte integer; unlike most enums here, it has no
    /// nullable formatter.
    /// </summary>
    public class ShareReasonEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, ShareReasonEnum> where TTypeResolver : ITypeResolver, new()
    {
        public ShareReasonEnumFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, ShareReasonEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int) value);
        }
        public override ShareReasonEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast keeps any integer, including one with no named ShareReasonEnum member.
            return (ShareReasonEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
