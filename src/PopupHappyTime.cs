/*
 * Popup whose SetGemUpBoard fills its text controls from localized strings and caller values, then
 * runs CalculateFrontierPosition on control pairs and on every child of controls 1722 and 1723.
 * All of its steps work on _MainForm. The OK handler turns touch back on and then hides the popup.
 */
using UnityEngine;

public class PopupHappyTime : FComponent
{
	public void SetGemUpBoard(string p_strRemainTime, string p_strUserGem)
	{
		base._FormSetText(1711, Localization.Instance.Get("HAPPYTIME_TEXT0"));
		base._FormSetText(1712, Localization.Instance.Get("HAPPYTIME_TEXT2"));
		base._FormSetText(1720, Localization.Instance.Get("HAPPYTIME_TEXT1"));
		base._FormSetText(1721, p_strRemainTime);
		// The localized format receives 300 or 400 as its first argument and the item name
		// resolved for ITEM_GP as its second, and both lines use the same key.
		base._FormSetText(1722, string.Format(Localization.Instance.Get("HAPPYTIME_TEXT1"), 300, MDTS.GetItemName(MDTS.GetItemTransFormName(ITEM.ITEM_GP))));
		base._FormSetText(1723, string.Format(Localization.Instance.Get("HAPPYTIME_TEXT1"), 400, MDTS.GetItemName(MDTS.GetItemTransFormName(ITEM.ITEM_GP))));
		base._FormSetText(1715, p_strUserGem);
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1711, 1712, 1);
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1719, 1721, 1);
		// If control 1722 is missing the method returns here: the texts above stay set, but every
		// later positioning call, including those for 1723 and 1713 to 1718, is skipped.
		if (isnull(_MainForm, 1722))
		{
			return;
		}
		// GetComponentsInChildren also returns a UIRect on the control itself, so that object is
		// positioned by name along with its children.
		UIRect[] componentsInChildren = _MainForm.GetControl(1722).GetComponentsInChildren<UIRect>();
		foreach (UIRect uIRect in componentsInChildren)
		{
			NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1722, uIRect.name, 1);
		}
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1723, 1724, 1);
		componentsInChildren = _MainForm.GetControl(1723).GetComponentsInChildren<UIRect>();
		foreach (UIRect uIRect2 in componentsInChildren)
		{
			NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1723, uIRect2.name, 1);
		}
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1714, 1715, 1);
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1716, 1717, 1);
		NsUIFont._DynamicFont.CalculateFrontierPosition(_MainForm, 1713, 1718, 1);
	}

	public override void FComponent_PopupOK()
	{
		TouchON();
		Hide();
	}
}
