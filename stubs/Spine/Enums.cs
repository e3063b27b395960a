// Stand-in for the Spine runtime's enums that only the game's generated serializer code names.
namespace Spine
{
    public enum AttachmentType { }

    public enum BlendMode { }

    public enum Format { }

    public enum PositionMode { }

    public enum RotateMode { }

    public enum SpacingMode { }

    public enum TextureFilter { }

    public enum TextureWrap { }

    public enum TransformMode { }
}
