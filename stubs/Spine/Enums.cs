// Stand-in for the Spine runtime's enums that only the game's generated serializer code names.
namespace Spine
{
    public enum AttachmentType { Region, Boundingbox, Mesh, Linkedmesh, Path, Point, Clipping }

    public enum BlendMode { Normal, Additive, Multiply, Screen }

    public enum Format { Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888 }

    public enum PositionMode { Fixed, Percent }

    public enum RotateMode { Tangent, Chain, ChainScale }

    public enum SpacingMode { Length, Fixed, Percent }

    public enum TextureFilter { Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear }

    public enum TextureWrap { MirroredRepeat, ClampToEdge, Repeat }

    public enum TransformMode { Normal, OnlyTranslation, NoRotationOrReflection, NoScale, NoScaleOrReflection }
}
