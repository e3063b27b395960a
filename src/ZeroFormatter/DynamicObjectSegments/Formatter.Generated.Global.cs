/*
 * Gives each listed enum a fixed-size binary encoding for the ZeroFormatter runtime, and adds two
 * class formatters that leave all work to ObjectFormatter. A plain enum formatter stores the
 * enum's number as an int. Its nullable twin writes a presence flag at offset and the int at
 * offset + 1. In every enum formatter, GetLength, the value Serialize returns and the byteSize
 * Deserialize sets are the same constant, which is how a caller learns where the next value
 * starts. The enum formatters keep no state and never use the tracker or the resolver type, so
 * they can be created and called in any order.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;

    /// <summary>
    /// Enums as a 4-byte int (nullable: a flag byte, then the int); [Index] classes through the
    /// runtime's object formatter.
    /// </summary>
    public class DCAccountTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCAccountType> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The constant 4 must agree with the count Serialize returns and the byteSize Deserialize
        /// sets below. A caller that lays out slots from GetLength would otherwise land on the
        /// wrong offset for the following field.
        /// </summary>
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Writes the enum's number, cast to int, at offset. Example: a value numbered 2 written at
        /// offset 10 fills bytes 10 to 13, and the count returned (4, matching GetLength) tells the
        /// caller the next field starts at 14. bytes is passed by ref so the helper can replace the
        /// array with a larger one.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::DCAccountType value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Reads the four bytes at offset back into an int and casts it to the enum, with byteSize
        /// fixed at 4. C# enum casts do not check membership, so a stored 99 comes back as an enum
        /// holding 99 rather than failing. tracker is not used, because the result is a plain enum
        /// value.
        /// </summary>
        public override global::DCAccountType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::DCAccountType)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Adds a one-byte presence flag to the same int encoding so that null fits in a fixed-size
    /// slot. The slot has the same width whether or not a value is present.
    /// </summary>
    public class NullableDCAccountTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCAccountType?> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// 5 is the flag byte plus the 4-byte int. It also holds for null, because the null case
        /// still reserves the int's four bytes.
        /// </summary>
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::DCAccountType? value)
        {
            // The flag goes first and is written in both cases. Deserialize reads it at the same
            // offset to decide whether the int at offset + 1 means anything.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // When the value is null nothing is written after the flag, so EnsureCapacity is
            // called to make the array cover the reserved int bytes even though they stay unset.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // Returns the constant rather than the helpers' results, so the reported size does not
            // depend on which branch ran.
            return 5;
        }
        public override global::DCAccountType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 in both outcomes, matching Serialize, so a reader steps over a null
            // slot the same way as a filled one.
            byteSize = 5;
            // If the flag reads false, the int bytes are never read and whatever they hold is
            // ignored. The null arm is cast to the nullable enum type so that both arms of the
            // conditional share one type; the non-null enum converts to it implicitly.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::DCAccountType)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::DCAccountType?)null;
        }
    }

    /// <summary>
    /// Uses the same four-byte layout as the account-type formatter. The stored bytes carry no type
    /// tag, so a slot written by this formatter and read by another enum's formatter yields that
    /// other enum with the same number.
    /// </summary>
    public class DCGenderFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCGender> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Example: a value numbered 1 at offset 0 writes the int 1 into bytes 0 to 3. Negative
        /// numbers keep their sign, since all 32 bits of the int are stored.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::DCGender value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Depends on no earlier call and reads only the four bytes at offset. Slots can therefore
        /// be read in any order once their offsets are known.
        /// </summary>
        public override global::DCGender Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::DCGender)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Null trace: Serialize at offset 20 writes false at 20, writes no int, reserves 21 to 24 and
    /// returns 5. Deserialize at 20 sees false, returns null and reports byteSize 5, so the next
    /// slot starts at 25 either way.
    /// </summary>
    public class NullableDCGenderFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCGender?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::DCGender? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // Filled trace: a value numbered 1 at offset 20 puts true at 20 and the int 1 at 21 to
            // 24. The int is written one byte past offset, so the flag is not overwritten.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::DCGender? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag read at offset and the int read at offset + 1 must stay paired with the
            // writes in Serialize. Moving either position on one side alone breaks the round trip
            // for every stored value of this type.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::DCGender)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::DCGender?)null;
        }
    }

    /// <summary>
    /// Stored values are the members' numbers, not their names. Renaming a member keeps old data
    /// readable, while reordering implicitly numbered members changes what the stored ints decode
    /// to, since C# numbers such members by position.
    /// </summary>
    public class DCReportModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCReportMode> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// GetLength takes no value argument, so the width cannot vary with the value; for a
        /// four-byte int it never does.
        /// </summary>
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::DCReportMode value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::DCReportMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::DCReportMode)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Only the flag separates null from the member numbered 0. Reading this five-byte slot with
    /// the plain formatter would drop the flag and misread the int by one byte.
    /// </summary>
    public class NullableDCReportModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCReportMode?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::DCReportMode? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // value.Value is read only inside the HasValue branch. Reading it when HasValue is
            // false would throw InvalidOperationException.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::DCReportMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::DCReportMode)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::DCReportMode?)null;
        }
    }

    /// <summary>
    /// The TTypeResolver parameter and its new() constraint only pass through to the Formatter
    /// base. Nothing in these bodies creates or queries a resolver.
    /// </summary>
    public class DCTaskTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::DCTaskType> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Returns what WriteInt32 returns. A caller adds that count to its running offset, so
        /// filling a buffer means writing, adding the returned count, then writing the next value.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::DCTaskType value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::DCTaskType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::DCTaskType)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// The global:: prefix makes the enum name resolve from the root namespace. A type of the same
    /// name inside this namespace or its imports therefore cannot be picked up instead.
    /// </summary>
    public class UIKeyNavigation_ConstraintFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIKeyNavigation.Constraint> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyNavigation.Constraint value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Example: bytes holding the int 3 at offset 8 read back as the Constraint member numbered
        /// 3, and byteSize 4 points the caller at offset 12.
        /// </summary>
        public override global::UIKeyNavigation.Constraint Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIKeyNavigation.Constraint)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// A stored null reads back as null, not as the enum's default. A caller that wants the default
    /// must apply it after Deserialize.
    /// </summary>
    public class NullableUIKeyNavigation_ConstraintFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIKeyNavigation.Constraint?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyNavigation.Constraint? value)
        {
            // The count WriteBoolean returns is discarded. The flag's one-byte width is assumed by
            // the + 1 on the next line.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIKeyNavigation.Constraint? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIKeyNavigation.Constraint)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIKeyNavigation.Constraint?)null;
        }
    }

    /// <summary>
    /// The formatter keeps no cursor and each call touches only bytes offset to offset + 3. To
    /// write two values side by side, call Serialize at offset and again at offset + 4.
    /// </summary>
    public class UIPlaySound_TriggerFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPlaySound.Trigger> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPlaySound.Trigger value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIPlaySound.Trigger Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIPlaySound.Trigger)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Each call touches bytes offset to offset + 4. Two nullable values laid side by side go at
    /// offset and offset + 5, whether or not the first is null.
    /// </summary>
    public class NullableUIPlaySound_TriggerFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPlaySound.Trigger?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPlaySound.Trigger? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIPlaySound.Trigger? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The int is read as signed. A stored -1 returns as the member numbered -1 if the enum
            // declares one, and as an undeclared value otherwise.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIPlaySound.Trigger)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIPlaySound.Trigger?)null;
        }
    }

    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls, and every result comes from
    /// the arguments alone.
    /// </summary>
    public class UIPopupList_PositionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPopupList.Position> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Writes the member's number, never its name; for an int-backed enum the cast keeps the
        /// full value.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::UIPopupList.Position value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIPopupList.Position Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIPopupList.Position)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Serialize and Deserialize here mirror each other: flag at offset, int at offset + 1, total
    /// 5. A change to one must be made to the other and to GetLength together.
    /// </summary>
    public class NullableUIPopupList_PositionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPopupList.Position?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPopupList.Position? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // WriteInt32 takes bytes by ref and may grow it itself. Only the null branch calls
            // EnsureCapacity, because there no write follows the flag.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIPopupList.Position? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIPopupList.Position)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIPopupList.Position?)null;
        }
    }

    /// <summary>
    /// The largest int, 2147483647, still fits the four bytes, so no enum number in int range needs
    /// more room than GetLength reports.
    /// </summary>
    public class UIPopupList_OpenOnFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPopupList.OpenOn> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPopupList.OpenOn value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIPopupList.OpenOn Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIPopupList.OpenOn)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// A value written here and read by the plain OpenOn formatter would be misread, because the
    /// flag byte would be taken as part of the int. The two formatters cannot share slots.
    /// </summary>
    public class NullableUIPopupList_OpenOnFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPopupList.OpenOn?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPopupList.OpenOn? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIPopupList.OpenOn? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is an out parameter and must be assigned on every path. Setting it first
            // covers both arms of the conditional that follows.
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIPopupList.OpenOn)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIPopupList.OpenOn?)null;
        }
    }

    /// <summary>
    /// Round trip: Serialize at offset 4 followed by Deserialize at offset 4 returns the same
    /// member, and byteSize equals the count Serialize returned. Every enum formatter in this file
    /// keeps that property.
    /// </summary>
    public class UIProgressBar_FillDirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIProgressBar.FillDirection> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIProgressBar.FillDirection value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIProgressBar.FillDirection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIProgressBar.FillDirection)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// A slot can yield three kinds of result: null when the flag is false, otherwise the member
    /// whose number is in the int, whether or not that number is declared.
    /// </summary>
    public class NullableUIProgressBar_FillDirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIProgressBar.FillDirection?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIProgressBar.FillDirection? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIProgressBar.FillDirection? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIProgressBar.FillDirection)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIProgressBar.FillDirection?)null;
        }
    }

    /// <summary>
    /// Offsets are absolute byte positions, not relative to the previous call. Nothing here checks
    /// them, so a wrong offset reads the neighbouring slot's bytes as if they were this value.
    /// </summary>
    public class UIScrollView_MovementFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.Movement> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.Movement value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIScrollView.Movement Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIScrollView.Movement)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Trace with offset 0 and a value present: true at 0, the int at 1 to 4, returns 5. The buffer
    /// must then be at least 5 bytes long for Deserialize at 0 to read both parts.
    /// </summary>
    public class NullableUIScrollView_MovementFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.Movement?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.Movement? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIScrollView.Movement? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIScrollView.Movement)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIScrollView.Movement?)null;
        }
    }

    /// <summary>
    /// Serialize reports its size through its return value, and Deserialize reports it through
    /// byteSize. Both are 4 here, and a caller walking a buffer uses whichever side it is on.
    /// </summary>
    public class UIScrollView_DragEffectFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.DragEffect> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.DragEffect value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIScrollView.DragEffect Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIScrollView.DragEffect)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Unlike the plain formatter, Serialize does not pass on a helper's count. It writes two parts
    /// and returns their fixed sum.
    /// </summary>
    public class NullableUIScrollView_DragEffectFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.DragEffect?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.DragEffect? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIScrollView.DragEffect? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIScrollView.DragEffect)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIScrollView.DragEffect?)null;
        }
    }

    /// <summary>
    /// A combined value built with bitwise OR is stored like a single member: the cast carries
    /// every set bit into the int and back.
    /// </summary>
    public class UIScrollView_ShowConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.ShowCondition> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.ShowCondition value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIScrollView.ShowCondition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIScrollView.ShowCondition)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// A default(ShowCondition?) argument has no value, so it takes the null branch and stores
    /// false followed by the reserved bytes.
    /// </summary>
    public class NullableUIScrollView_ShowConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIScrollView.ShowCondition?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIScrollView.ShowCondition? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIScrollView.ShowCondition? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIScrollView.ShowCondition)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIScrollView.ShowCondition?)null;
        }
    }

    /// <summary>
    /// Deserialize does no bounds check here, so offset + 4 must lie within bytes. Callers should
    /// pass slot positions derived from earlier size reports.
    /// </summary>
    public class UITable_DirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UITable.Direction> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UITable.Direction value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UITable.Direction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UITable.Direction)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Deserialize must get the same offset Serialize got. The flag sits at that exact position,
    /// and reading from offset + 1 would take the int's first byte as the flag.
    /// </summary>
    public class NullableUITable_DirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UITable.Direction?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UITable.Direction? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UITable.Direction? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UITable.Direction)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UITable.Direction?)null;
        }
    }

    /// <summary>
    /// Sorting values round-trip by number: writing the member numbered 2 and reading it back gives
    /// the member numbered 2, whatever that member is named at read time.
    /// </summary>
    public class UITable_SortingFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UITable.Sorting> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UITable.Sorting value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UITable.Sorting Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UITable.Sorting)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Null round trip: Serialize(null) then Deserialize at the same offset gives null, not the
    /// default Sorting member.
    /// </summary>
    public class NullableUITable_SortingFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UITable.Sorting?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UITable.Sorting? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UITable.Sorting? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UITable.Sorting)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UITable.Sorting?)null;
        }
    }

    /// <summary>
    /// A value read back means whatever the current Language declaration assigns to that number.
    /// Adding members at the end keeps existing numbers, while inserting them earlier shifts
    /// implicitly numbered ones.
    /// </summary>
    public class LanguageFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Language> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::Language value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::Language Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::Language)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Can store an absent Language as null, which the plain LanguageFormatter cannot express; that
    /// formatter's Deserialize always produces some member number from the int present.
    /// </summary>
    public class NullableLanguageFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Language?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::Language? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::Language? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::Language)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::Language?)null;
        }
    }

    /// <summary>
    /// The enum is nested inside NGUIText, but nesting does not change the encoding; it is the same
    /// int cast as for top-level enums.
    /// </summary>
    public class NGUIText_AlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NGUIText.Alignment> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::NGUIText.Alignment value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::NGUIText.Alignment Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::NGUIText.Alignment)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// The two parts add up to 1 + 4 = 5, and GetLength, Serialize and byteSize each repeat that as
    /// a literal. Changing the layout means editing all three.
    /// </summary>
    public class NullableNGUIText_AlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NGUIText.Alignment?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::NGUIText.Alignment? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::NGUIText.Alignment? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::NGUIText.Alignment)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::NGUIText.Alignment?)null;
        }
    }

    /// <summary>
    /// Serialize leaves bytes outside offset to offset + 3 as they were, so values already written
    /// elsewhere in the buffer are kept.
    /// </summary>
    public class NGUIText_SymbolStyleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NGUIText.SymbolStyle> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::NGUIText.SymbolStyle value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::NGUIText.SymbolStyle Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::NGUIText.SymbolStyle)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableNGUIText_SymbolStyleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NGUIText.SymbolStyle?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::NGUIText.SymbolStyle? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::NGUIText.SymbolStyle? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::NGUIText.SymbolStyle)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::NGUIText.SymbolStyle?)null;
        }
    }

    /// <summary>
    /// Check the flag first on read: after a null flag, the four int bytes were never set by this
    /// formatter and may hold leftovers from earlier use of the buffer.
    /// </summary>
    public class NullableUIAnchor_SideFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIAnchor.Side?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIAnchor.Side? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIAnchor.Side? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIAnchor.Side)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIAnchor.Side?)null;
        }
    }

    /// <summary>
    /// Each formatter is a generic class whose TTypeResolver is fixed by the caller. Two resolver
    /// types produce two separate closed classes with identical behaviour.
    /// </summary>
    public class UICamera_ControlSchemeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.ControlScheme> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.ControlScheme value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UICamera.ControlScheme Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UICamera.ControlScheme)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUICamera_ControlSchemeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.ControlScheme?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.ControlScheme? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UICamera.ControlScheme? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UICamera.ControlScheme)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UICamera.ControlScheme?)null;
        }
    }

    /// <summary>
    /// Serialize at any offset relies on WriteInt32 to make room. After the call the array may be a
    /// new, larger instance reachable only through the ref argument.
    /// </summary>
    public class UICamera_ClickNotificationFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.ClickNotification> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.ClickNotification value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UICamera.ClickNotification Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UICamera.ClickNotification)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUICamera_ClickNotificationFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.ClickNotification?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.ClickNotification? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UICamera.ClickNotification? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UICamera.ClickNotification)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UICamera.ClickNotification?)null;
        }
    }

    public class UICamera_EventTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.EventType> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.EventType value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UICamera.EventType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UICamera.EventType)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUICamera_EventTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UICamera.EventType?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UICamera.EventType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UICamera.EventType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UICamera.EventType)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UICamera.EventType?)null;
        }
    }

    /// <summary>
    /// This and the next three UIInput enums each have a plain and a nullable formatter with the
    /// same layout as above; they differ only in the enum type named in the casts.
    /// </summary>
    public class UIInput_InputTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.InputType> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.InputType value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIInput.InputType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIInput.InputType)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIInput_InputTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.InputType?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.InputType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIInput.InputType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIInput.InputType)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIInput.InputType?)null;
        }
    }

    /// <summary>
    /// Example with offset 16: Serialize fills 16 to 19 and returns 4, and Deserialize(16) reads
    /// those same bytes and sets byteSize to 4, leaving 20 as the next offset.
    /// </summary>
    public class UIInput_ValidationFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.Validation> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.Validation value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIInput.Validation Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIInput.Validation)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIInput_ValidationFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.Validation?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.Validation? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIInput.Validation? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIInput.Validation)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIInput.Validation?)null;
        }
    }

    public class UIInput_KeyboardTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.KeyboardType> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.KeyboardType value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIInput.KeyboardType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIInput.KeyboardType)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIInput_KeyboardTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.KeyboardType?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.KeyboardType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIInput.KeyboardType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIInput.KeyboardType)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIInput.KeyboardType?)null;
        }
    }

    /// <summary>
    /// The plain formatter fills 4 bytes and the nullable one fills 5. A field must be read with
    /// the same formatter that wrote it.
    /// </summary>
    public class UIInput_OnReturnKeyFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.OnReturnKey> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.OnReturnKey value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIInput.OnReturnKey Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIInput.OnReturnKey)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIInput_OnReturnKeyFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIInput.OnReturnKey?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIInput.OnReturnKey? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIInput.OnReturnKey? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIInput.OnReturnKey)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIInput.OnReturnKey?)null;
        }
    }

    /// <summary>
    /// These formatters hold no reference to any label, only to the numeric value passed in or read
    /// out.
    /// </summary>
    public class UILabel_EffectFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Effect> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Effect value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UILabel.Effect Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UILabel.Effect)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUILabel_EffectFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Effect?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Effect? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UILabel.Effect? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UILabel.Effect)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UILabel.Effect?)null;
        }
    }

    public class UILabel_OverflowFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Overflow> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Overflow value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UILabel.Overflow Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UILabel.Overflow)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUILabel_OverflowFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Overflow?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Overflow? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UILabel.Overflow? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UILabel.Overflow)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UILabel.Overflow?)null;
        }
    }

    public class UILabel_CrispnessFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Crispness> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Crispness value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UILabel.Crispness Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UILabel.Crispness)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUILabel_CrispnessFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UILabel.Crispness?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UILabel.Crispness? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UILabel.Crispness? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UILabel.Crispness)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UILabel.Crispness?)null;
        }
    }

    /// <summary>
    /// RenderQueue is stored as its number in four bytes, however many members the enum declares.
    /// </summary>
    public class UIPanel_RenderQueueFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPanel.RenderQueue> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPanel.RenderQueue value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIPanel.RenderQueue Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIPanel.RenderQueue)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIPanel_RenderQueueFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIPanel.RenderQueue?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIPanel.RenderQueue? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIPanel.RenderQueue? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIPanel.RenderQueue)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIPanel.RenderQueue?)null;
        }
    }

    public class UIRoot_ScalingFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIRoot.Scaling> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIRoot.Scaling value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIRoot.Scaling Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIRoot.Scaling)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableUIRoot_ScalingFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIRoot.Scaling?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIRoot.Scaling? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::UIRoot.Scaling? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::UIRoot.Scaling)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::UIRoot.Scaling?)null;
        }
    }

    /// <summary>
    /// Values read with this formatter can never be null. With no flag byte, every slot decodes to
    /// some Constraint value, the member numbered 0 included.
    /// </summary>
    public class UIRoot_ConstraintFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIRoot.Constraint> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UIRoot.Constraint value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::UIRoot.Constraint Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::UIRoot.Constraint)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// The empty body means every step of writing and reading a TestMe comes from ObjectFormatter's
    /// generic code for that type, with nothing overridden here.
    /// </summary>
    public class Login_TestMeFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::Login.TestMe> where TTypeResolver : ITypeResolver, new() { }

    /// <summary>
    /// Does the same for TestObj. Changing how TestObj is stored means changing the type itself or
    /// ObjectFormatter, not this declaration.
    /// </summary>
    public class Login_TestObjFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::Login.TestObj> where TTypeResolver : ITypeResolver, new() { }
}
