// Stand-in for NGUI's AnimationOrTween namespace: only the enums, which the code names for the
// ZeroFormatter generated formatters.
namespace AnimationOrTween
{
    public enum Trigger { }
    public enum Direction { }
    public enum EnableCondition { }
    public enum DisableCondition { }
}
