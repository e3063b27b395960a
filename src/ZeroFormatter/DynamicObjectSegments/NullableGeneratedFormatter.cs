#pragma warning disable 219, 162, 612

namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// Formatter for a nullable DCTaskType. Its five-byte record is a presence flag at offset
    /// followed by the enum's 32-bit integer at offset + 1, and the record keeps that width whether
    /// or not a value is present.
    /// </summary>
    public class NullableDCTaskTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::DCTaskType?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableDCTaskTypeFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            // The width is fixed at 1 flag byte plus 4 integer bytes. Returning a number rather
            // than null lets callers know the size without serializing, so a layout change must
            // update this value, both return values of 5 below and byteSize in Deserialize
            // together.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::DCTaskType? value)
        {
            // The flag is written first in every case, so a reader can decide from one byte
            // whether the following four are meaningful.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Example: at offset 10 the flag lands in byte 10 and the integer in bytes 11 to
                // 14, ending just before 15.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value only the flag has been written, yet the method still claims five
                // bytes; this call makes the buffer room for that claim, and nothing is written
                // into the four trailing bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Both branches report 5, so the caller advances by the same amount for null and
            // non-null values, matching GetLength.
            return 5;
        }
        
        public override global::DCTaskType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before any read, so a null record, whose integer bytes are skipped,
            // still advances the caller past all five bytes.
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                // The four integer bytes after a false flag are not read, so their contents never
                // affect the result.
                return null;
            }
            else
            {
                // The cast from int to the enum performs no range check, so an integer that
                // matches no named member comes back as an unnamed enum value rather than an
                // error.
                return (global::DCTaskType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for InvBaseItem.Slot stored as a bare four-byte integer with no presence flag, so
    /// every value, including the enum's zero value, has its own written form.
    /// </summary>
    public class InvBaseItem_SlotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvBaseItem.Slot>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public InvBaseItem_SlotFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            // Fixed width of one 32-bit integer; this must equal the count returned by Serialize
            // and the byteSize set by Deserialize.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvBaseItem.Slot value)
        {
            // The enum is cast to int before writing, and the byte count WriteInt32 returns is
            // passed through as this method's result.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::InvBaseItem.Slot Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Example: a value read at offset 20 occupies bytes 20 to 23, so the caller's next
            // field starts at 24.
            byteSize = 4;
            
            // No validation follows the cast, so any stored integer becomes a Slot value.
            return (global::InvBaseItem.Slot)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Applies the same five-byte flag-plus-integer record as the nullable DCTaskType formatter to
    /// InvBaseItem.Slot; a null and a present value occupy identical space.
    /// </summary>
    public class NullableInvBaseItem_SlotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvBaseItem.Slot?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableInvBaseItem_SlotFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvBaseItem.Slot? value)
        {
            // Writes true for a present value and false for null, at the first byte of the record.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The integer follows the flag at offset + 1, so it never overlaps the flag byte.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null the method still reserves the record's full width instead of returning
                // 1, which keeps record sizes uniform.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::InvBaseItem.Slot? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                // A false flag ends the read here; callers must rely on byteSize, not on the data
                // read, to skip the record.
                return null;
            }
            else
            {
                // Example: the flag byte at offset 0 is true and bytes 1 to 4 hold the integer, so
                // the returned Slot is that integer cast back.
                return (global::InvBaseItem.Slot)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for InvGameItem.Quality as a bare 32-bit integer. Since no flag is stored, this
    /// layout can't represent null; the nullable formatter that follows handles that case.
    /// </summary>
    public class InvGameItem_QualityFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvGameItem.Quality>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public InvGameItem_QualityFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvGameItem.Quality value)
        {
            // Returns WriteInt32's byte count directly, so the result stays in step with the width
            // GetLength reports.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::InvGameItem.Quality Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Example: reading at offset 8 consumes bytes 8 to 11 and sets byteSize to 4, so the
            // next read starts at 12.
            byteSize = 4;
            
            return (global::InvGameItem.Quality)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable InvGameItem.Quality as a presence byte followed by the four-byte integer,
    /// five bytes in all.
    /// </summary>
    public class NullableInvGameItem_QualityFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvGameItem.Quality?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableInvGameItem_QualityFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvGameItem.Quality? value)
        {
            // For a Nullable, value != null tests HasValue, so the flag is true exactly when Value
            // can be read below.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null still accounts for five bytes, so the buffer covers the full record even
                // though only the flag byte was written.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::InvGameItem.Quality? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                // Example: at offset 4 a true flag in byte 4 is followed by the integer in bytes 5
                // to 8, and the cast turns that integer back into a Quality.
                return (global::InvGameItem.Quality)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Four-byte integer formatter for InvStat.Identifier. Reading and writing use the same offset
    /// with no header, so the record starts with the enum value itself.
    /// </summary>
    public class InvStat_IdentifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvStat.Identifier>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public InvStat_IdentifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvStat.Identifier value)
        {
            // Serialization is the int cast plus one write; no bytes are reserved before the
            // integer.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::InvStat.Identifier Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // Any 32-bit integer, including ones with no named Identifier member, is returned as
            // it is after the cast.
            return (global::InvStat.Identifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable InvStat.Identifier in the shared five-byte layout of flag then integer.
    /// </summary>
    public class NullableInvStat_IdentifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvStat.Identifier?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableInvStat_IdentifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvStat.Identifier? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Example for null at offset 30: only byte 30 is written, with false, and the
                // method still returns 5, so the next record begins at 35.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::InvStat.Identifier? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                // Null returns at once without touching bytes offset + 1 through offset + 4.
                return null;
            }
            else
            {
                return (global::InvStat.Identifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for InvStat.Modifier as a four-byte integer. Deserialize reports a byteSize of 4
    /// for every value, since the width never depends on content.
    /// </summary>
    public class InvStat_ModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvStat.Modifier>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public InvStat_ModifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvStat.Modifier value)
        {
            // The int cast is what gets stored, so a round trip through Deserialize gives back the
            // same enum value.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::InvStat.Modifier Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // Reads at offset itself; unlike the nullable form, there is no flag byte to skip
            // here.
            return (global::InvStat.Modifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Formatter for a nullable InvStat.Modifier. Writer and reader agree on a flag at offset and
    /// the integer at offset + 1, and both report five bytes.
    /// </summary>
    public class NullableInvStat_ModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::InvStat.Modifier?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableInvStat_ModifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::InvStat.Modifier? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // value.Value is read only inside this branch, after the null check has passed, so
                // it can't throw.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::InvStat.Modifier? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                // Example: a true flag at offset 12 and an integer at bytes 13 to 16 give back a
                // non-null Modifier cast from that integer.
                return (global::InvStat.Modifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for UIButtonColor.State, stored as four bytes holding its integer value.
    /// </summary>
    public class UIButtonColor_StateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIButtonColor.State>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIButtonColor_StateFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIButtonColor.State value)
        {
            // The result is the writer's returned count, which callers add to offset to find the
            // next free byte.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIButtonColor.State Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed at 4 before reading, so the caller's advance never depends on the
            // stored value.
            byteSize = 4;
            
            return (global::UIButtonColor.State)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIButtonColor.State in the five-byte flag-then-integer record.
    /// </summary>
    public class NullableUIButtonColor_StateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIButtonColor.State?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIButtonColor_StateFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIButtonColor.State? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null branch writes no value bytes; it only makes sure the record's full
                // five-byte span exists in the buffer.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::UIButtonColor.State? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            // The flag is read first and decides whether the integer is read at all.
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                return (global::UIButtonColor.State)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Four-byte integer formatter for UIButtonMessage.Trigger.
    /// </summary>
    public class UIButtonMessage_TriggerFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIButtonMessage.Trigger>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIButtonMessage_TriggerFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIButtonMessage.Trigger value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIButtonMessage.Trigger Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // Example: at offset 100 this reads bytes 100 to 103 and casts the integer to Trigger
            // with no range check.
            return (global::UIButtonMessage.Trigger)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Formatter for a nullable UIButtonMessage.Trigger. Present and absent values both take five
    /// bytes, so consecutive records of this type sit at a fixed stride of five.
    /// </summary>
    public class NullableUIButtonMessage_TriggerFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIButtonMessage.Trigger?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIButtonMessage_TriggerFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIButtonMessage.Trigger? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Example: two records written back to back at offsets 0 and 5 end at 10, whichever of
            // them is null.
            return 5;
        }
        
        public override global::UIButtonMessage.Trigger? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                return (global::UIButtonMessage.Trigger)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for UIDragDropItem.Restriction, stored as a four-byte integer with no presence
    /// flag.
    /// </summary>
    public class UIDragDropItem_RestrictionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIDragDropItem.Restriction>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIDragDropItem_RestrictionFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIDragDropItem.Restriction value)
        {
            // Only the enum's numeric value is stored, so renumbering the enum's members would
            // change what previously written bytes read back as.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIDragDropItem.Restriction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            return (global::UIDragDropItem.Restriction)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIDragDropItem.Restriction in the five-byte flag-plus-integer record.
    /// </summary>
    public class NullableUIDragDropItem_RestrictionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIDragDropItem.Restriction?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIDragDropItem_RestrictionFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIDragDropItem.Restriction? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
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
        
        public override global::UIDragDropItem.Restriction? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize 5 covers both the flag and the integer, and it is set the same way for
            // null.
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                // After a true flag, the integer at offset + 1 is cast back to Restriction.
                return (global::UIDragDropItem.Restriction)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Four-byte integer formatter for UIDragObject.DragEffect.
    /// </summary>
    public class UIDragObject_DragEffectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIDragObject.DragEffect>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIDragObject_DragEffectFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIDragObject.DragEffect value)
        {
            // Writes the integer at exactly offset, with nothing before it.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIDragObject.DragEffect Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Example: offset 7 gives bytes 7 to 10 and a byteSize of 4.
            byteSize = 4;
            
            return (global::UIDragObject.DragEffect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIDragObject.DragEffect in the five-byte flag-then-integer layout.
    /// </summary>
    public class NullableUIDragObject_DragEffectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIDragObject.DragEffect?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIDragObject_DragEffectFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIDragObject.DragEffect? value)
        {
            // The flag is written even for null, so a reader always finds a boolean at offset.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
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
        
        public override global::UIDragObject.DragEffect? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                // A false flag yields null, and the caller skips the four following bytes by using
                // byteSize.
                return null;
            }
            else
            {
                return (global::UIDragObject.DragEffect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for UIGrid.Arrangement as its 32-bit integer value in four bytes.
    /// </summary>
    public class UIGrid_ArrangementFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIGrid.Arrangement>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIGrid_ArrangementFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIGrid.Arrangement value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIGrid.Arrangement Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // The stored integer is cast straight back, so unnamed numbers pass through unchanged.
            return (global::UIGrid.Arrangement)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIGrid.Arrangement in the same five-byte record as the other nullable
    /// formatters here.
    /// </summary>
    public class NullableUIGrid_ArrangementFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIGrid.Arrangement?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIGrid_ArrangementFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIGrid.Arrangement? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Example: a present value at offset 40 puts true in byte 40 and the integer in
                // bytes 41 to 44.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::UIGrid.Arrangement? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                return (global::UIGrid.Arrangement)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Four-byte integer formatter for UIGrid.Sorting.
    /// </summary>
    public class UIGrid_SortingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIGrid.Sorting>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIGrid_SortingFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIGrid.Sorting value)
        {
            // The result is the byte count of the write, which matches the 4 that GetLength
            // reports.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIGrid.Sorting Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            return (global::UIGrid.Sorting)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIGrid.Sorting in the flag-then-integer record of five bytes.
    /// </summary>
    public class NullableUIGrid_SortingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIGrid.Sorting?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIGrid_SortingFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIGrid.Sorting? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Example for null at offset 3: byte 3 gets false, nothing is written at bytes 4
                // to 7, and 5 is returned, so the next write lands at 8.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::UIGrid.Sorting? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                return (global::UIGrid.Sorting)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Formatter for UIKeyBinding.Action as a four-byte integer.
    /// </summary>
    public class UIKeyBinding_ActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIKeyBinding.Action>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIKeyBinding_ActionFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyBinding.Action value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIKeyBinding.Action Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // Reads from offset without a flag byte, so this formatter and the nullable one below
            // can't correctly read each other's records.
            return (global::UIKeyBinding.Action)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable UIKeyBinding.Action in the five-byte flag-plus-integer layout.
    /// </summary>
    public class NullableUIKeyBinding_ActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIKeyBinding.Action?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIKeyBinding_ActionFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyBinding.Action? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The integer is written only when the flag is true, one byte past the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::UIKeyBinding.Action? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                return (global::UIKeyBinding.Action)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
    
    /// <summary>
    /// Four-byte integer formatter for UIKeyBinding.Modifier. It is a separate type from the
    /// InvStat.Modifier formatter above, although both store a bare int.
    /// </summary>
    public class UIKeyBinding_ModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIKeyBinding.Modifier>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UIKeyBinding_ModifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyBinding.Modifier value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::UIKeyBinding.Modifier Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            
            // Example: reading at offset 16 consumes bytes 16 to 19 and returns that integer as a
            // Modifier.
            return (global::UIKeyBinding.Modifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Formatter for a nullable UIKeyBinding.Modifier. It writes a flag at offset and, when a value
    /// is present, the integer at offset + 1, and it reports five bytes.
    /// </summary>
    public class NullableUIKeyBinding_ModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIKeyBinding.Modifier?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableUIKeyBinding_ModifierFormatter()
        {
            
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::UIKeyBinding.Modifier? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Even with no value, the record keeps its five-byte width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }
        
        public override global::UIKeyBinding.Modifier? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the flag is read, so both return paths report the full record.
            byteSize = 5;
            
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                
                return null;
            }
            else
            {
                // Reached only when the flag was true; the integer is cast back to Modifier
                // without a range check.
                return (global::UIKeyBinding.Modifier)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
