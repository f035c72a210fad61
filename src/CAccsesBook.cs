/*
 * Holds two ITEM-keyed maps of UseStoreItem_Object, one of them for IAP, plus three flags and one
 * gun-use object, all public and mutable.
 */
using System.Collections.Generic;

public class CAccsesBook
{
	public Dictionary<ITEM, UseStoreItem_Object> m_kUseStoreItem = new Dictionary<ITEM, UseStoreItem_Object>();

	public Dictionary<ITEM, UseStoreItem_Object> m_kUseStoreItem_IAP = new Dictionary<ITEM, UseStoreItem_Object>();

	public bool m_bReset;

	public bool m_bIAPsucccess;

	public bool m_bBattle;

	public UseStoreItem_Object m_kGunUseObj = new UseStoreItem_Object();
}
