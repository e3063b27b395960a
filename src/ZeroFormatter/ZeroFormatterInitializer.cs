/*
 * Installs a formatter object for each enum and data type that the program serializes with
 * ZeroFormatter under DefaultResolver, and does so at most once per run. Unity calls Register
 * before the first scene loads, and a static flag turns any later call into a no-op. Each call
 * stores one instance in the static slot of the closed generic Formatter<DefaultResolver, T>,
 * where later serialize and deserialize calls for T with that resolver find it. Enums come in
 * pairs, the plain type and then its nullable form. The data types follow at the end, with one
 * entry each.
 */
namespace ZeroFormatter
{
	using System;

	/// <summary>
	/// The class keeps no instance state, only the flag and the entry point. Everything it sets up
	/// lives in the library's per-type static slots, not in this class.
	/// </summary>
	public static class ZeroFormatterInitializer
	{
		/// <summary>
		/// Makes Register idempotent: false until the first call begins, then true for the rest of
		/// the process's static lifetime. It is the only state this class keeps, and nothing here
		/// resets it, so the registrations below run at most once for a given set of static fields.
		/// </summary>
		static bool registered = false;

		/// <summary>
		/// Unity finds this attribute on a static method and invokes the method itself at startup.
		/// BeforeSceneLoad runs it after assemblies load and before the first scene's objects get
		/// Awake, so scene scripts that deserialize data while starting up already find every
		/// formatter in place. The method is also public, so other code can call it directly, and
		/// the flag check makes such an extra call harmless.
		/// </summary>
		[UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
		public static void Register()
		{
			// Any call after the first returns here, before a single slot is written again with a
			// fresh instance. Example: Unity calls Register at startup and a loader later calls it
			// again; the second call reads true and exits at once.
			if (registered) return;
			// The flag is set before the first registration rather than after the last. A call
			// that re-enters Register while these lines are still running therefore returns at
			// once instead of starting the list over.
			registered = true;

			// Every line has one shape: build a formatter closed over DefaultResolver and hand it
			// to the static Register of Formatter<DefaultResolver, T>. Static members of a generic
			// class are separate for each closed type, so this line fills only the DCAccountType
			// slot, and T on the left must match the type the formatter handles. Top-level types
			// such as DCAccountType map to a class named TypeNameFormatter directly inside
			// DynamicObjectSegments.
			Formatters.Formatter<Formatters.DefaultResolver, global::DCAccountType>.Register(new ZeroFormatter.DynamicObjectSegments.DCAccountTypeFormatter<Formatters.DefaultResolver>());
			// DCAccountType? is Nullable<DCAccountType>, a different closed type with its own
			// static slot, so the plain registration above leaves it empty. Each enum in the list
			// therefore gets a second line with a NullableTypeNameFormatter right after its plain
			// form. A value typed DCAccountType? is served by this entry, not by the one above.
			Formatters.Formatter<Formatters.DefaultResolver, global::DCAccountType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableDCAccountTypeFormatter<Formatters.DefaultResolver>());
			// DCGender, DCReportMode and DCTaskType repeat the top-level pattern of the
			// DCAccountType pair. With no outer type and no namespace, the class name is the enum
			// name plus Formatter, and for the ? form it is Nullable, then the enum name, then
			// Formatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::DCGender>.Register(new ZeroFormatter.DynamicObjectSegments.DCGenderFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::DCGender?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableDCGenderFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::DCReportMode>.Register(new ZeroFormatter.DynamicObjectSegments.DCReportModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::DCReportMode?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableDCReportModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::DCTaskType>.Register(new ZeroFormatter.DynamicObjectSegments.DCTaskTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::DCTaskType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableDCTaskTypeFormatter<Formatters.DefaultResolver>());
			// First nested enum. Slot is declared inside InvBaseItem, which sits in the global
			// namespace, so its formatter lives directly in DynamicObjectSegments. The dot between
			// the outer and inner type becomes an underscore, so InvBaseItem.Slot gives
			// InvBaseItem_SlotFormatter; the flattened name is the only place the outer type
			// shows.
			Formatters.Formatter<Formatters.DefaultResolver, global::InvBaseItem.Slot>.Register(new ZeroFormatter.DynamicObjectSegments.InvBaseItem_SlotFormatter<Formatters.DefaultResolver>());
			// For the nullable form the Nullable prefix goes in front of the whole flattened name,
			// not in front of the inner type: Nullable + InvBaseItem_Slot + Formatter gives
			// NullableInvBaseItem_SlotFormatter. Each nested nullable entry below follows that
			// order.
			Formatters.Formatter<Formatters.DefaultResolver, global::InvBaseItem.Slot?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableInvBaseItem_SlotFormatter<Formatters.DefaultResolver>());
			// InvGameItem.Quality follows the same underscore rule. The outer type in the class
			// name is what keeps formatters apart when different outer types nest enums with the
			// same simple name, as later pairs show.
			Formatters.Formatter<Formatters.DefaultResolver, global::InvGameItem.Quality>.Register(new ZeroFormatter.DynamicObjectSegments.InvGameItem_QualityFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::InvGameItem.Quality?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableInvGameItem_QualityFormatter<Formatters.DefaultResolver>());
			// InvStat holds two enums, Identifier and Modifier, and each gets its own pair. An
			// outer type with several nested enums yields one InvStat_-prefixed formatter per
			// enum, and the enums share nothing.
			Formatters.Formatter<Formatters.DefaultResolver, global::InvStat.Identifier>.Register(new ZeroFormatter.DynamicObjectSegments.InvStat_IdentifierFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::InvStat.Identifier?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableInvStat_IdentifierFormatter<Formatters.DefaultResolver>());
			// InvStat.Modifier and UIKeyBinding.Modifier further down are unrelated types that
			// share a simple name. The InvStat_ and UIKeyBinding_ prefixes give them different
			// class names, and the different T in Formatter<DefaultResolver, T> gives them
			// different slots.
			Formatters.Formatter<Formatters.DefaultResolver, global::InvStat.Modifier>.Register(new ZeroFormatter.DynamicObjectSegments.InvStat_ModifierFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::InvStat.Modifier?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableInvStat_ModifierFormatter<Formatters.DefaultResolver>());
			// Worked case of the nested rule: UIButtonColor.State becomes
			// UIButtonColor_StateFormatter for the plain enum and
			// NullableUIButtonColor_StateFormatter for UIButtonColor.State?.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIButtonColor.State>.Register(new ZeroFormatter.DynamicObjectSegments.UIButtonColor_StateFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIButtonColor.State?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIButtonColor_StateFormatter<Formatters.DefaultResolver>());
			// An enum named Trigger is registered three times in this method: in UIButtonMessage,
			// in UIPlaySound and in the AnimationOrTween namespace. The first two flatten to
			// UIButtonMessage_TriggerFormatter and UIPlaySound_TriggerFormatter in the same
			// namespace, so the outer-type prefix is what stops those two class names from
			// colliding.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIButtonMessage.Trigger>.Register(new ZeroFormatter.DynamicObjectSegments.UIButtonMessage_TriggerFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIButtonMessage.Trigger?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIButtonMessage_TriggerFormatter<Formatters.DefaultResolver>());
			// UIDragDropItem.Restriction is one more nested enum, named with the same flattened
			// form.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDragDropItem.Restriction>.Register(new ZeroFormatter.DynamicObjectSegments.UIDragDropItem_RestrictionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDragDropItem.Restriction?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIDragDropItem_RestrictionFormatter<Formatters.DefaultResolver>());
			// UIDragObject.DragEffect has a namesake, UIScrollView.DragEffect, registered below.
			// Formatter<DefaultResolver, UIDragObject.DragEffect> and Formatter<DefaultResolver,
			// UIScrollView.DragEffect> are different closed types with different slots, so neither
			// registration overwrites the other.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDragObject.DragEffect>.Register(new ZeroFormatter.DynamicObjectSegments.UIDragObject_DragEffectFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDragObject.DragEffect?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIDragObject_DragEffectFormatter<Formatters.DefaultResolver>());
			// UIGrid contributes Arrangement and Sorting. UIGrid.Sorting and UITable.Sorting form
			// the next same-name case, again kept apart by the prefix and by T.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIGrid.Arrangement>.Register(new ZeroFormatter.DynamicObjectSegments.UIGrid_ArrangementFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIGrid.Arrangement?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIGrid_ArrangementFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIGrid.Sorting>.Register(new ZeroFormatter.DynamicObjectSegments.UIGrid_SortingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIGrid.Sorting?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIGrid_SortingFormatter<Formatters.DefaultResolver>());
			// UIKeyBinding has two enums, Action and Modifier, and both need both forms. Without
			// the ? line for one of them, that nullable slot would stay empty while the plain one
			// worked.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyBinding.Action>.Register(new ZeroFormatter.DynamicObjectSegments.UIKeyBinding_ActionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyBinding.Action?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIKeyBinding_ActionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyBinding.Modifier>.Register(new ZeroFormatter.DynamicObjectSegments.UIKeyBinding_ModifierFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyBinding.Modifier?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIKeyBinding_ModifierFormatter<Formatters.DefaultResolver>());
			// UIKeyNavigation.Constraint shares its simple name with UIRoot.Constraint, registered
			// later, and the prefix rule keeps the two formatter classes apart.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyNavigation.Constraint>.Register(new ZeroFormatter.DynamicObjectSegments.UIKeyNavigation_ConstraintFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIKeyNavigation.Constraint?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIKeyNavigation_ConstraintFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPlaySound.Trigger>.Register(new ZeroFormatter.DynamicObjectSegments.UIPlaySound_TriggerFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPlaySound.Trigger?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIPlaySound_TriggerFormatter<Formatters.DefaultResolver>());
			// UIPopupList has two nested enums, Position and OpenOn, registered one after the
			// other. Each call writes a different slot, so their order within the method does not
			// tie them together.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPopupList.Position>.Register(new ZeroFormatter.DynamicObjectSegments.UIPopupList_PositionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPopupList.Position?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIPopupList_PositionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPopupList.OpenOn>.Register(new ZeroFormatter.DynamicObjectSegments.UIPopupList_OpenOnFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPopupList.OpenOn?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIPopupList_OpenOnFormatter<Formatters.DefaultResolver>());
			// UIProgressBar.FillDirection and UIBasicSprite.FillDirection below are separate enums
			// with separate slots and separate formatter classes.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIProgressBar.FillDirection>.Register(new ZeroFormatter.DynamicObjectSegments.UIProgressBar_FillDirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIProgressBar.FillDirection?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIProgressBar_FillDirectionFormatter<Formatters.DefaultResolver>());
			// UIScrollView supplies three enums in a row, Movement, DragEffect and ShowCondition,
			// which gives six registrations with the UIScrollView_ prefix.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.Movement>.Register(new ZeroFormatter.DynamicObjectSegments.UIScrollView_MovementFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.Movement?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIScrollView_MovementFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.DragEffect>.Register(new ZeroFormatter.DynamicObjectSegments.UIScrollView_DragEffectFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.DragEffect?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIScrollView_DragEffectFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.ShowCondition>.Register(new ZeroFormatter.DynamicObjectSegments.UIScrollView_ShowConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIScrollView.ShowCondition?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIScrollView_ShowConditionFormatter<Formatters.DefaultResolver>());
			// UITable.Direction is one of three distinct types named Direction, with
			// PropertyBinding.Direction and AnimationOrTween.Direction. Each has its own formatter
			// class and slot.
			Formatters.Formatter<Formatters.DefaultResolver, global::UITable.Direction>.Register(new ZeroFormatter.DynamicObjectSegments.UITable_DirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITable.Direction?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUITable_DirectionFormatter<Formatters.DefaultResolver>());
			// UITable.Sorting completes the pair with UIGrid.Sorting above.
			Formatters.Formatter<Formatters.DefaultResolver, global::UITable.Sorting>.Register(new ZeroFormatter.DynamicObjectSegments.UITable_SortingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITable.Sorting?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUITable_SortingFormatter<Formatters.DefaultResolver>());
			// Language is a top-level enum again, so the name drops back to a bare
			// LanguageFormatter with no prefix.
			Formatters.Formatter<Formatters.DefaultResolver, global::Language>.Register(new ZeroFormatter.DynamicObjectSegments.LanguageFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Language?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLanguageFormatter<Formatters.DefaultResolver>());
			// NGUIText.Alignment and NGUIText.SymbolStyle follow the nested rule with the
			// NGUIText_ prefix.
			Formatters.Formatter<Formatters.DefaultResolver, global::NGUIText.Alignment>.Register(new ZeroFormatter.DynamicObjectSegments.NGUIText_AlignmentFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::NGUIText.Alignment?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableNGUIText_AlignmentFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::NGUIText.SymbolStyle>.Register(new ZeroFormatter.DynamicObjectSegments.NGUIText_SymbolStyleFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::NGUIText.SymbolStyle?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableNGUIText_SymbolStyleFormatter<Formatters.DefaultResolver>());
			// PropertyBinding nests UpdateCondition and Direction, and each gets a plain and a
			// nullable line.
			Formatters.Formatter<Formatters.DefaultResolver, global::PropertyBinding.UpdateCondition>.Register(new ZeroFormatter.DynamicObjectSegments.PropertyBinding_UpdateConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PropertyBinding.UpdateCondition?>.Register(new ZeroFormatter.DynamicObjectSegments.NullablePropertyBinding_UpdateConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PropertyBinding.Direction>.Register(new ZeroFormatter.DynamicObjectSegments.PropertyBinding_DirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PropertyBinding.Direction?>.Register(new ZeroFormatter.DynamicObjectSegments.NullablePropertyBinding_DirectionFormatter<Formatters.DefaultResolver>());
			// UIBasicSprite nests four enums, Type, FillDirection, AdvancedType and Flip,
			// registered as four pairs in a row. Its enum named Type is referred to as
			// global::UIBasicSprite.Type, so only the outer type fixes which Type is meant.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.Type>.Register(new ZeroFormatter.DynamicObjectSegments.UIBasicSprite_TypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.Type?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIBasicSprite_TypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.FillDirection>.Register(new ZeroFormatter.DynamicObjectSegments.UIBasicSprite_FillDirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.FillDirection?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIBasicSprite_FillDirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.AdvancedType>.Register(new ZeroFormatter.DynamicObjectSegments.UIBasicSprite_AdvancedTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.AdvancedType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIBasicSprite_AdvancedTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.Flip>.Register(new ZeroFormatter.DynamicObjectSegments.UIBasicSprite_FlipFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIBasicSprite.Flip?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIBasicSprite_FlipFormatter<Formatters.DefaultResolver>());
			// UIDrawCall.Clipping, UIRect.AnchorUpdate and UIWidget's Pivot and AspectRatioSource
			// continue the same flattened pattern.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDrawCall.Clipping>.Register(new ZeroFormatter.DynamicObjectSegments.UIDrawCall_ClippingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIDrawCall.Clipping?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIDrawCall_ClippingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRect.AnchorUpdate>.Register(new ZeroFormatter.DynamicObjectSegments.UIRect_AnchorUpdateFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRect.AnchorUpdate?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIRect_AnchorUpdateFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIWidget.Pivot>.Register(new ZeroFormatter.DynamicObjectSegments.UIWidget_PivotFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIWidget.Pivot?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIWidget_PivotFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIWidget.AspectRatioSource>.Register(new ZeroFormatter.DynamicObjectSegments.UIWidget_AspectRatioSourceFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIWidget.AspectRatioSource?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIWidget_AspectRatioSourceFormatter<Formatters.DefaultResolver>());
			// UITweener.Method and UITweener.Style are its two nested enums. The name Style comes
			// back later under UIStretch and UITextList.
			Formatters.Formatter<Formatters.DefaultResolver, global::UITweener.Method>.Register(new ZeroFormatter.DynamicObjectSegments.UITweener_MethodFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITweener.Method?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUITweener_MethodFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITweener.Style>.Register(new ZeroFormatter.DynamicObjectSegments.UITweener_StyleFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITweener.Style?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUITweener_StyleFormatter<Formatters.DefaultResolver>());
			// UIAnchor.Side is another single nested enum with its pair.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIAnchor.Side>.Register(new ZeroFormatter.DynamicObjectSegments.UIAnchor_SideFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIAnchor.Side?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIAnchor_SideFormatter<Formatters.DefaultResolver>());
			// UICamera nests ControlScheme, ClickNotification and EventType. Written as
			// global::UICamera.EventType, the type binds to the one nested in UICamera, whatever
			// other EventType types exist.
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.ControlScheme>.Register(new ZeroFormatter.DynamicObjectSegments.UICamera_ControlSchemeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.ControlScheme?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUICamera_ControlSchemeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.ClickNotification>.Register(new ZeroFormatter.DynamicObjectSegments.UICamera_ClickNotificationFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.ClickNotification?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUICamera_ClickNotificationFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.EventType>.Register(new ZeroFormatter.DynamicObjectSegments.UICamera_EventTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UICamera.EventType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUICamera_EventTypeFormatter<Formatters.DefaultResolver>());
			// UIInput nests four enums, InputType, Validation, KeyboardType and OnReturnKey,
			// registered as four consecutive pairs.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.InputType>.Register(new ZeroFormatter.DynamicObjectSegments.UIInput_InputTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.InputType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIInput_InputTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.Validation>.Register(new ZeroFormatter.DynamicObjectSegments.UIInput_ValidationFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.Validation?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIInput_ValidationFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.KeyboardType>.Register(new ZeroFormatter.DynamicObjectSegments.UIInput_KeyboardTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.KeyboardType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIInput_KeyboardTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.OnReturnKey>.Register(new ZeroFormatter.DynamicObjectSegments.UIInput_OnReturnKeyFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIInput.OnReturnKey?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIInput_OnReturnKeyFormatter<Formatters.DefaultResolver>());
			// UILabel contributes Effect, Overflow and Crispness.
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Effect>.Register(new ZeroFormatter.DynamicObjectSegments.UILabel_EffectFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Effect?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUILabel_EffectFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Overflow>.Register(new ZeroFormatter.DynamicObjectSegments.UILabel_OverflowFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Overflow?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUILabel_OverflowFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Crispness>.Register(new ZeroFormatter.DynamicObjectSegments.UILabel_CrispnessFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UILabel.Crispness?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUILabel_CrispnessFormatter<Formatters.DefaultResolver>());
			// UIPanel.RenderQueue is a single nested enum with its pair.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPanel.RenderQueue>.Register(new ZeroFormatter.DynamicObjectSegments.UIPanel_RenderQueueFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIPanel.RenderQueue?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIPanel_RenderQueueFormatter<Formatters.DefaultResolver>());
			// UIRoot nests Scaling and Constraint; UIRoot.Constraint is the second Constraint,
			// after UIKeyNavigation's.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRoot.Scaling>.Register(new ZeroFormatter.DynamicObjectSegments.UIRoot_ScalingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRoot.Scaling?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIRoot_ScalingFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRoot.Constraint>.Register(new ZeroFormatter.DynamicObjectSegments.UIRoot_ConstraintFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIRoot.Constraint?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIRoot_ConstraintFormatter<Formatters.DefaultResolver>());
			// UIStretch.Style and UITextList.Style, together with UITweener.Style, make three
			// unrelated enums named Style.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIStretch.Style>.Register(new ZeroFormatter.DynamicObjectSegments.UIStretch_StyleFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIStretch.Style?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIStretch_StyleFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITextList.Style>.Register(new ZeroFormatter.DynamicObjectSegments.UITextList_StyleFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UITextList.Style?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUITextList_StyleFormatter<Formatters.DefaultResolver>());
			// Top-level enums again. ActionTypeEnum keeps its Enum suffix in the formatter name,
			// ActionTypeEnumFormatter, because the suffix is part of the type name; HandlerEnum,
			// MobileTypeEnum and LoginErrorEnum work the same way.
			Formatters.Formatter<Formatters.DefaultResolver, global::ActionTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.ActionTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ActionTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableActionTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::HandlerEnum>.Register(new ZeroFormatter.DynamicObjectSegments.HandlerEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::HandlerEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableHandlerEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::MobileTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.MobileTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::MobileTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableMobileTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::LoginErrorEnum>.Register(new ZeroFormatter.DynamicObjectSegments.LoginErrorEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::LoginErrorEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLoginErrorEnumFormatter<Formatters.DefaultResolver>());
			// Net.Status maps to Net_StatusFormatter directly in DynamicObjectSegments. That is
			// the outer-type form, not the namespace form used for AnimationOrTween, so the
			// formatter names show that Net is handled as a type that contains Status and
			// eNetError.
			Formatters.Formatter<Formatters.DefaultResolver, global::Net.Status>.Register(new ZeroFormatter.DynamicObjectSegments.Net_StatusFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Net.Status?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableNet_StatusFormatter<Formatters.DefaultResolver>());
			// eNetError keeps its lower-case first letter in Net_eNetErrorFormatter. Names are
			// copied verbatim, with no change of case.
			Formatters.Formatter<Formatters.DefaultResolver, global::Net.eNetError>.Register(new ZeroFormatter.DynamicObjectSegments.Net_eNetErrorFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Net.eNetError?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableNet_eNetErrorFormatter<Formatters.DefaultResolver>());
			// BGMusic nests BGMType and FadeInOutEnum, both with the BGMusic_ prefix.
			Formatters.Formatter<Formatters.DefaultResolver, global::BGMusic.BGMType>.Register(new ZeroFormatter.DynamicObjectSegments.BGMusic_BGMTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::BGMusic.BGMType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableBGMusic_BGMTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::BGMusic.FadeInOutEnum>.Register(new ZeroFormatter.DynamicObjectSegments.BGMusic_FadeInOutEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::BGMusic.FadeInOutEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableBGMusic_FadeInOutEnumFormatter<Formatters.DefaultResolver>());
			// LogLevel, MapType and ShareReasonEnum are top-level and use bare names.
			Formatters.Formatter<Formatters.DefaultResolver, global::LogLevel>.Register(new ZeroFormatter.DynamicObjectSegments.LogLevelFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::LogLevel?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLogLevelFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::MapType>.Register(new ZeroFormatter.DynamicObjectSegments.MapTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::MapType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableMapTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ShareReasonEnum>.Register(new ZeroFormatter.DynamicObjectSegments.ShareReasonEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ShareReasonEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableShareReasonEnumFormatter<Formatters.DefaultResolver>());
			// Login is handled as an outer type too: Login.LoginStateEnum gives
			// Login_LoginStateEnumFormatter. The same Login_ prefix comes back for the two data
			// types at the end of the method.
			Formatters.Formatter<Formatters.DefaultResolver, global::Login.LoginStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.Login_LoginStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Login.LoginStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLogin_LoginStateEnumFormatter<Formatters.DefaultResolver>());
			// BGTextureEnum, ResponseContentType and NetworkType are top-level again.
			Formatters.Formatter<Formatters.DefaultResolver, global::BGTextureEnum>.Register(new ZeroFormatter.DynamicObjectSegments.BGTextureEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::BGTextureEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableBGTextureEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ResponseContentType>.Register(new ZeroFormatter.DynamicObjectSegments.ResponseContentTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ResponseContentType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableResponseContentTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::NetworkType>.Register(new ZeroFormatter.DynamicObjectSegments.NetworkTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::NetworkType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableNetworkTypeFormatter<Formatters.DefaultResolver>());
			// UIManger.MainUIEnum uses the outer type name exactly as spelled, giving
			// UIManger_MainUIEnumFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::UIManger.MainUIEnum>.Register(new ZeroFormatter.DynamicObjectSegments.UIManger_MainUIEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::UIManger.MainUIEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUIManger_MainUIEnumFormatter<Formatters.DefaultResolver>());
			// AnimationOrTween is the first namespace in the list. Its enums keep plain names such
			// as TriggerFormatter inside a matching
			// ZeroFormatter.DynamicObjectSegments.AnimationOrTween namespace, so no underscore
			// appears. The path is written in full because, from inside namespace ZeroFormatter, a
			// bare AnimationOrTween.TriggerFormatter would resolve against the global
			// AnimationOrTween namespace that holds the enum, not the formatter one.
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.Trigger>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.TriggerFormatter<Formatters.DefaultResolver>());
			// In the namespace form the Nullable prefix goes on the class name only, which gives
			// AnimationOrTween.NullableTriggerFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.Trigger?>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.NullableTriggerFormatter<Formatters.DefaultResolver>());
			// Direction, EnableCondition and DisableCondition from the same namespace repeat that
			// form, each as a plain and nullable pair.
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.Direction>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.DirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.Direction?>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.NullableDirectionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.EnableCondition>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.EnableConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.EnableCondition?>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.NullableEnableConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.DisableCondition>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.DisableConditionFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::AnimationOrTween.DisableCondition?>.Register(new ZeroFormatter.DynamicObjectSegments.AnimationOrTween.NullableDisableConditionFormatter<Formatters.DefaultResolver>());
			// Here the namespace and the nested-type rules combine.
			// PriroNex.Common.LocalData.ProductTypeEnum is matched by the formatter namespace
			// PriroNex.Common plus the class name LocalData_ProductTypeEnumFormatter, because
			// LocalData is treated as the outer type, not as part of the namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ProductTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_ProductTypeEnumFormatter<Formatters.DefaultResolver>());
			// For the ? form under the combined rule, Nullable goes in front of the flattened
			// outer and inner name while the namespace part stays as it is:
			// NullableLocalData_ProductTypeEnumFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ProductTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.NullableLocalData_ProductTypeEnumFormatter<Formatters.DefaultResolver>());
			// AttribTypeEnum, StoryTriggerEnum and StoryResultEnum are also nested in LocalData
			// and use the same LocalData_ naming for both forms.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.AttribTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_AttribTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.AttribTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.NullableLocalData_AttribTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.StoryTriggerEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_StoryTriggerEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.StoryTriggerEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.NullableLocalData_StoryTriggerEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.StoryResultEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_StoryResultEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.StoryResultEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.NullableLocalData_StoryResultEnumFormatter<Formatters.DefaultResolver>());
			// Nesting in a namespace without an outer type, as in PriroNex.Control and PriroNex.Model,
			// keeps the plain TypeNameFormatter and NullableTypeNameFormatter class names inside
			// the matching formatter namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Control.MatchProgStepEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Control.MatchProgStepEnumFormatter<Formatters.DefaultResolver>());
			// Without an outer type, the nullable class is simply
			// NullableMatchProgStepEnumFormatter inside the Control formatter namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Control.MatchProgStepEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Control.NullableMatchProgStepEnumFormatter<Formatters.DefaultResolver>());
			// MoneyEventEnum is the second enum in the Control namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Control.MoneyEventEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Control.MoneyEventEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Control.MoneyEventEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Control.NullableMoneyEventEnumFormatter<Formatters.DefaultResolver>());
			// The Model namespace holds the longest run of enums, from BussinessStateEnum to
			// WorkStateEnum, each with a plain name inside the matching formatter namespace.
			// BussinessStateEnum is spelled as the type is.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.BussinessStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.BussinessStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.BussinessStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableBussinessStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.LeagueStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.LeagueStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.LeagueStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableLeagueStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.MatchStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.MatchStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.MatchStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableMatchStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.MatchProgTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.MatchProgTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.MatchProgTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableMatchProgTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PayTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.PayTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PayTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullablePayTypeEnumFormatter<Formatters.DefaultResolver>());
			// PositionTypeEnum has no link to UIPopupList.Position; the namespace and the name
			// both differ, and so does the slot.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PositionTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.PositionTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PositionTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullablePositionTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PlayerStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.PlayerStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PlayerStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullablePlayerStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PlayerSexEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.PlayerSexEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.PlayerSexEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullablePlayerSexEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.GameTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.GameTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.GameTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableGameTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.RankTypeEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.RankTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.RankTypeEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableRankTypeEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.ScoutStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.ScoutStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.ScoutStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableScoutStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.ShareEventEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.ShareEventEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.ShareEventEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableShareEventEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.WorkStateEnum>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.WorkStateEnumFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Model.WorkStateEnum?>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Model.NullableWorkStateEnumFormatter<Formatters.DefaultResolver>());
			// Spine.Format is an enum named Format, so adding Formatter gives FormatFormatter. The
			// doubled word is just the naming rule applied to this name.
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Format>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.FormatFormatter<Formatters.DefaultResolver>());
			// Nullable goes on the class name, giving Spine.NullableFormatFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Format?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableFormatFormatter<Formatters.DefaultResolver>());
			// TextureFilter, TextureWrap, AttachmentType, BlendMode, TransformMode, PositionMode,
			// SpacingMode and RotateMode follow, each as a pair in the Spine formatter namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TextureFilter>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.TextureFilterFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TextureFilter?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableTextureFilterFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TextureWrap>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.TextureWrapFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TextureWrap?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableTextureWrapFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.AttachmentType>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.AttachmentTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.AttachmentType?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableAttachmentTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.BlendMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.BlendModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.BlendMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableBlendModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TransformMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.TransformModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.TransformMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableTransformModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.PositionMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.PositionModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.PositionMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullablePositionModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.SpacingMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.SpacingModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.SpacingMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableSpacingModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.RotateMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.RotateModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.RotateMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.NullableRotateModeFormatter<Formatters.DefaultResolver>());
			// Both rules apply at once. Spine.Unity is a two-level namespace and SkeletonAnimator
			// is an outer type inside it, so the formatter namespace mirrors Spine.Unity and the
			// class is SkeletonAnimator_MixModeFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Unity.SkeletonAnimator.MixMode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.Unity.SkeletonAnimator_MixModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Unity.SkeletonAnimator.MixMode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.Unity.NullableSkeletonAnimator_MixModeFormatter<Formatters.DefaultResolver>());
			// Same case: SkeletonUtilityBone.Mode becomes
			// Spine.Unity.SkeletonUtilityBone_ModeFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Unity.SkeletonUtilityBone.Mode>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.Unity.SkeletonUtilityBone_ModeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::Spine.Unity.SkeletonUtilityBone.Mode?>.Register(new ZeroFormatter.DynamicObjectSegments.Spine.Unity.NullableSkeletonUtilityBone_ModeFormatter<Formatters.DefaultResolver>());
			// A three-level namespace with no outer type, so StorageType, CacheType and
			// AccessLevel keep plain names in a formatter namespace that mirrors all three levels.
			// This Model is a different namespace from the one above, and only the full path
			// separates them.
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.StorageType>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.StorageTypeFormatter<Formatters.DefaultResolver>());
			// The nullable class follows the namespace-only form, NullableStorageTypeFormatter.
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.StorageType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.NullableStorageTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.CacheType>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.CacheTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.CacheType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.NullableCacheTypeFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.AccessLevel>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.AccessLevelFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::ZyGames.Framework.Model.AccessLevel?>.Register(new ZeroFormatter.DynamicObjectSegments.ZyGames.Framework.Model.NullableAccessLevelFormatter<Formatters.DefaultResolver>());
			// From here on the types are not enums, and each appears once with no ? partner line.
			// Each is nested in LocalData and reuses the combined rule from the ProductTypeEnum
			// comment, giving LocalData_TypeNameFormatter in the Common formatter namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ObjectData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_ObjectDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.CommonData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_CommonDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ProductData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_ProductDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.DiamondByTimeData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_DiamondByTimeDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.TeamData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_TeamDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.PlayerData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_PlayerDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.TribeGradeGrowthData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_TribeGradeGrowthDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.LeagueData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_LeagueDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.BussinessData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_BussinessDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ScoutData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_ScoutDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.PlayerStarData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_PlayerStarDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.MatchEventData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_MatchEventDataFormatter<Formatters.DefaultResolver>());
			// ItemsBySlotData, SlotsItemData and SlotsGroupData have similar names but are matched
			// one to one: LocalData_SlotsItemDataFormatter fills only the SlotsItemData slot.
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.ItemsBySlotData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_ItemsBySlotDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.SlotsItemData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_SlotsItemDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.SlotsGroupData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_SlotsGroupDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.StoryData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_StoryDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.DialogData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_DialogDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.GoodsData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_GoodsDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.TableItemData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_TableItemDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.PositionAttribData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_PositionAttribDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.MatchTalkData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_MatchTalkDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.MatchMoraleData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_MatchMoraleDataFormatter<Formatters.DefaultResolver>());
			Formatters.Formatter<Formatters.DefaultResolver, global::PriroNex.Common.LocalData.WorkData>.Register(new ZeroFormatter.DynamicObjectSegments.PriroNex.Common.LocalData_WorkDataFormatter<Formatters.DefaultResolver>());
			// Login.TestMe and Login.TestObj are nested in Login, as LoginStateEnum was, so their
			// formatters sit flat in DynamicObjectSegments with a Login_ prefix rather than in a
			// namespace.
			Formatters.Formatter<Formatters.DefaultResolver, global::Login.TestMe>.Register(new ZeroFormatter.DynamicObjectSegments.Login_TestMeFormatter<Formatters.DefaultResolver>());
			// Last registration. When the method returns, the flag set at the top is still true,
			// so any later call to Register exits at its first check and never rewrites these
			// slots.
			Formatters.Formatter<Formatters.DefaultResolver, global::Login.TestObj>.Register(new ZeroFormatter.DynamicObjectSegments.Login_TestObjFormatter<Formatters.DefaultResolver>());
		}
	}
}
