// Stand-ins for NGUI types that the code only names for their nested enums (the ZeroFormatter
// generated formatters write them as ints). No members beyond the enums.
using UnityEngine;

/// <summary>
/// Every nested enum in these classes has no named members, unlike NGUI, where each lists its
/// values (UIRoot.Scaling, for instance, has Flexible, Constrained and ConstrainedOnMobiles).
/// </summary>
public class InvBaseItem
{
    public enum Slot { }
}

public class InvGameItem
{
    public enum Quality { }
}

public class InvStat
{
    public enum Identifier { }
    public enum Modifier { }
}

public class PropertyBinding : MonoBehaviour
{
    public enum UpdateCondition { }
    public enum Direction { }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { }
}

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { }
    public enum ControlScheme { }
    public enum EventType { }
}

public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { }
}

public class UIDragObject : MonoBehaviour
{
    public enum DragEffect { }
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { }
}

public class UIKeyBinding : MonoBehaviour
{
    public enum Action { }
    public enum Modifier { }
}

public class UIKeyNavigation : MonoBehaviour
{
    public enum Constraint { }
}

public class UIPlaySound : MonoBehaviour
{
    public enum Trigger { }
}

public class UIPopupList : UIWidgetContainer
{
    public enum Position { }
    public enum OpenOn { }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { }
    public enum Constraint { }
}

public class UIStretch : MonoBehaviour
{
    public enum Style { }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { }
    public enum Sorting { }
}

public class UITextList : MonoBehaviour
{
    public enum Style { }
}
