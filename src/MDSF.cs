/*
 * Static MDSF helpers: SF_Reset flushes any pending XML save and then clears five SetSaObj flags,
 * and SF_EmptyRAM unloads unused assets.
 */
using UnityEngine;

public partial class MDSF
{
    public static void SF_Reset()
    {
        MYXML_CACHE_SAVE();
        m_bSetSaObjMDBattery = false;
        m_bSetSaObjMDExp = false;
        m_bSetSaObjMDHealth = false;
        m_bSetSaObjMDItem = false;
        m_bSetSaObjMDPerson = false;
        return;
    }

    public static void SF_EmptyRAM()
    {
        Resources.UnloadUnusedAssets();
        return;
    }

    public static void MYXML_CACHE_SAVE()
    {
        // During a read the pending save request is dropped rather than deferred, so a later call
        // saves nothing unless the flag is set again.
        if (m_kMyXmlData.m_bReading)
        {
            m_bIsNeedSaveMyXml = false;
            return;
        }

        if (m_bIsNeedSaveMyXml)
        {
            m_bIsNeedSaveMyXml = false;
            m_kMyXmlData.XmlSaveClose();
        }

        return;
    }

    public static XStringTable GetStringTable()
    {
        return m_kStringTable;
    }
}
