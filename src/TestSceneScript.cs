/*
 * Debug panel of immediate-mode buttons for granting currency, items, guns, skins, stage grades,
 * experience and daily quest progress, plus buttons that open a feedback email composer. Start
 * snapshots the kill, headshot, combo and hell-wave figures, and OnDisable writes those snapshots
 * back, overwriting anything the game changed in them meanwhile. The headshot and hell-wave
 * buttons edit only the snapshot copies, so their effect reaches GameManager only when the
 * component is disabled. Every other button writes to GameManager, gun data or ZombieManagerScript
 * statics at once.
 */
using UnityEngine;
using System.Collections;

public class TestSceneScript : MonoBehaviour
{
    /// <summary>
    /// gGun is whatever GetGunData returns for an empty name; gp90 is the entry named P-90, whose
    /// damage the first column edits.
    /// </summary>
    GunData gGun;
    GunData gp90;

    /// <summary>
    /// Snapshots taken in Start and restored in OnDisable; iHeadShot and iHellWaveKill are also
    /// changed by buttons.
    /// </summary>
    int iTotalKill;
    int iHeadShot;
    int iHeadShotCombo;
    int iHellWaveKill;

    float yStarPos = 3;
    float xStartPos = 5;

	// Use this for initialization
	void Start () {
        // 데이터를 보존한다.
        gGun = GameManager.instance.GetGunData(string.Empty);

        // Called before gGun's TotalKill is shown in the summary box and saved again by
        // SaveTotalKill in OnDisable.
        gGun.LoadKill();

        gp90 = GameManager.instance.GetGunData("P-90");
        iTotalKill = GameManager.instance.TotalKill;
        iHeadShot = GameManager.instance.TotalHeadShot;
        iHeadShotCombo = ZombieManagerScript.ResultGameData.iCountHeadShotCombo;
        iHellWaveKill = GameManager.instance.HellWaveMaxKill;
	}

    /// <summary>
    /// Restores the snapshots; this relies on Start having run, since gGun is only assigned there.
    /// </summary>
    void OnDisable()
    {
        // 데이터 복원
        gGun.SaveTotalKill();
        GameManager.instance.TotalKill = iTotalKill;
        GameManager.instance.TotalHeadShot = iHeadShot;
        ZombieManagerScript.ResultGameData.iCountHeadShotCombo = iHeadShotCombo;
        GameManager.instance.HellWaveMaxKill = iHellWaveKill;
    }
	

    void OnGUI()
    {
        // Sizes double when either screen side is at least 960: 960x540 gives 200x80 buttons, a 30
        // px column gap and an 86 px row step, while 800x480 gives 100x40, 15 and 46.
        float fButtonWidth = ((Screen.width >= 960) || (Screen.height >= 960)) ? 200 : 100;
        float fButtonHeight = ((Screen.width >= 960) || (Screen.height >= 960)) ? 80 : 40;
        float fTerm = ((Screen.width >= 960) || (Screen.height >= 960)) ? 30 : 15;
        float fPosTerm = fButtonHeight + 6;
        float yPos = yStarPos;
        float xPos = xStartPos;

        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "Quit"))
        {
            Application.LoadLevel("select");
        }
        
        // From here on each widget adds fPosTerm to yPos inside its Rect, placing it one row below
        // the previous one.
        if (GUI.Button(new Rect(xPos,yPos += fPosTerm,fButtonWidth,fButtonHeight),"GpUp"))
        {
            GameManager.instance.Gp+=50000;
        }

        // The label is built before the click is handled, so it shows the grenade count from
        // before this press until the next repaint.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "BombUp" + GameManager.instance.Grenade.ToString()))
        {
            GameManager.instance.Grenade += 100;
        }

        // Steps damage by 2 in either direction.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "gp90 damage up" + gp90.fDamage))
        {
            gp90.fDamage += 2;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "gp90 damage dn" + gp90.fDamage))
        {
            gp90.fDamage -= 2;
        }

        // Marks skin levels 1 through GUN_SKIN_MASTER as bought on every gun that AllGun returns.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "AllSkinPurchase"))
        {
            ArrayList arrGun = GameManager.instance.AllGun();
            foreach (GunData gun in arrGun)
            {
                // 1 부터 카운트해서 true 시킨다.
                for (int i = 1; i <= (int)GUN_SKIN_LEVEL.GUN_SKIN_MASTER; i++)  // 0은 기본 스킨이므로
                {
                    GunData pur = gun;
                    pur.SetSkinPurchase((GUN_SKIN_LEVEL)i, true);
                }
            }
        }

        // Zeroes grenades and BlitTime, then deletes every PlayerPrefs key before quitting.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "erase"))
        {
            GameManager.instance.Grenade = 0;
            GameManager.instance.BlitTime = 0;
            PlayerPrefs.DeleteAll();
            Application.Quit();
        }

        // The summary shows gGun's name and TotalKill plus the current Gp.
        GUI.Box(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight),
            gGun.strName +":" +gGun.TotalKill +"\nGp:" + GameManager.instance.Gp);

        // Second Col
        yPos = yStarPos;
        // Each new column resets yPos and shifts right by one button width plus fTerm; columns two
        // to five draw their first button at yStarPos itself.
        xPos = xPos + fButtonWidth + fTerm;


        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "EXPUp"))
        {
            GameManager.instance.UserExp += 10000;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "EXPDn"))
        {
            GameManager.instance.UserExp -= 10000;
        }

        // Only the local snapshot changes; OnDisable later copies it to TotalHeadShot.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HeadShotUp"))
        {
            iHeadShot += 100;
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HeadShotDn"))
        {
            iHeadShot -= 100;
        }

        // The box text uses the local iHeadShot, so it reflects presses before they reach
        // GameManager.
        GUI.Box(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "EXP:" + GameManager.instance.UserExp.ToString() +"\nHeadShot:" + iHeadShot.ToString());

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Coupon+100"))
        {
            GameManager.instance.Coupon += 100;
        }

        // Third Col
        yPos = yStarPos;
        xPos = xPos + fButtonWidth + fTerm;


        // Unlike HellUp and HellDn, these change GameManager's combo value directly, and the
        // snapshot restored in OnDisable goes to ZombieManagerScript.ResultGameData, not to this
        // field.
        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "ComboUp"))
        {
            GameManager.instance.m_iContinueHeadShotCombo += 300;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "ComboDn"))
        {
            GameManager.instance.m_iContinueHeadShotCombo -= 300;
        }

        // Changes the local snapshot only; OnDisable writes it to HellWaveMaxKill.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HellUp"))
        {
            iHellWaveKill += 300;
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HellDn"))
        {
            iHellWaveKill -= 300;
        }

        // Collects each item's product ID into a local array, in AllItem order.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Amazonset"))
        {
            ArrayList arrItem = GameManager.instance.AllItem;
            string[] itemId = new string[arrItem.Count];

            for (int j = 0; j < arrItem.Count; j++)
            {
                SItem item = (SItem)arrItem[j];
                itemId[j] = item.strProductID;
            }
        }

        // Same collection as above, then logs each ID.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Amazontest"))
        {
            ArrayList arrItem = GameManager.instance.AllItem;
            string[] itemId = new string[arrItem.Count];

            for (int j = 0; j < arrItem.Count; j++)
            {
                SItem item = (SItem)arrItem[j];
                itemId[j] = item.strProductID;
            }

            foreach (string id in itemId)
            {
                Debug.Log(id);
            }
        }

        // For every gun with a nonzero cash price that is not yet bought, marks it bought, gives
        // it 10000 kills, saves them and adds one to its category's purchase count.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "CashGunAllBuy"))
        {
            ArrayList arrGun = GameManager.instance.AllGun();
            foreach (GunData gun in arrGun)
            {
                if (gun.fCashPrice != 0)
                {
                    // 디버그를 위해 캐쉬 결재내역은 해당 미션들을 모두 보상처리함.
                    GunData buyGun = GameManager.instance.GetGunData(gun.strName);

                    // The check reads the gun from AllGun, while the writes go to the entry
                    // fetched by name.
                    if (gun.Purchase == false)
                    {
                        buyGun.Purchase = true;
                        // iCategory - 1 turns the gun's category into the slot the purchase-count
                        // accessors use; category 2, for example, reads and writes slot 1.
                        int iCategory = GameManager.instance.GetGunPurchaseCount(buyGun.iCategory - 1);
                        buyGun.TotalKill = 10000;
                        buyGun.SaveTotalKill();
                        iCategory++;
                        GameManager.instance.SetGunPurchaseCount(buyGun.iCategory - 1, iCategory);
                    }
                }
            }
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "TestAdmob"))
        {
            Debug.Log("Device ID : " + GameManager.instance.UUID);
        }

        // Gets the gun by the GUNNAME.SPAS item number rather than by name. Like the next three
        // buttons it does not check Purchase first, so each press adds one more to the category
        // count.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "스파스 구입가능"))
        {
            GunData spasGun = GameManager.instance.GetGunDataItemNumber((int)GUNNAME.SPAS);
            spasGun.Purchase = true;
            int iCategory = GameManager.instance.GetGunPurchaseCount(spasGun.iCategory - 1);
            iCategory++;
            GameManager.instance.SetGunPurchaseCount(spasGun.iCategory - 1, iCategory);
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "M1014"))
        {
            GunData m1014Gun = GameManager.instance.GetGunData("M1014");
            m1014Gun.Purchase = true;
            int iCategory = GameManager.instance.GetGunPurchaseCount(m1014Gun.iCategory - 1);
            iCategory++;
            GameManager.instance.SetGunPurchaseCount(m1014Gun.iCategory - 1, iCategory);
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "M870"))
        {
            GunData m870Gun = GameManager.instance.GetGunData("M870");
            m870Gun.Purchase = true;
            int iCategory = GameManager.instance.GetGunPurchaseCount(m870Gun.iCategory - 1);
            iCategory++;
            GameManager.instance.SetGunPurchaseCount(m870Gun.iCategory - 1, iCategory);
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "SPAS-12"))
        {
            GunData sgunGun = GameManager.instance.GetGunData("SPAS-12");
            sgunGun.Purchase = true;
            int iCategory = GameManager.instance.GetGunPurchaseCount(sgunGun.iCategory - 1);
            iCategory++;
            GameManager.instance.SetGunPurchaseCount(sgunGun.iCategory - 1, iCategory);
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "TwitterFeed"))
        {
        }

        // Shows the live combo value and the hell-wave snapshot, not the current HellWaveMaxKill.
        GUI.Box(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Combo:" + GameManager.instance.m_iContinueHeadShotCombo.ToString() + "\nHellKill:" + iHellWaveKill.ToString());

        // Forth Col
        yPos = yStarPos;
        xPos = xPos + fButtonWidth + fTerm;

        // Marks ItemData entries 0 to 5 bought and equipped, in the order 4, 5, 1, 0, 2, 3.
        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "ALLITEM"))
        {
            SItem item1 = GameManager.instance.ItemData[4];
            item1.Purchased = true;
            item1.Equip = true;

            SItem item2 = GameManager.instance.ItemData[5];
            item2.Purchased = true;
            item2.Equip = true;

            SItem item3 = GameManager.instance.ItemData[1];
            item3.Purchased = true;
            item3.Equip = true;

            SItem item4 = GameManager.instance.ItemData[0];
            item4.Purchased = true;
            item4.Equip = true;

            SItem item5 = GameManager.instance.ItemData[2];
            item5.Purchased = true;
            item5.Equip = true;

            SItem item6 = GameManager.instance.ItemData[3];
            item6.Purchased = true;
            item6.Equip = true;
        }

        // Clears the bought flag on the same six entries but leaves Equip as it was.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "FREEITEM"))
        {
            SItem item1 = GameManager.instance.ItemData[4];
            item1.Purchased = false;

            SItem item2 = GameManager.instance.ItemData[5];
            item2.Purchased = false;

            SItem item3 = GameManager.instance.ItemData[1];
            item3.Purchased = false;

            SItem item4 = GameManager.instance.ItemData[0];
            item4.Purchased = false;

            SItem item5 = GameManager.instance.ItemData[2];
            item5.Purchased = false;

            SItem item6 = GameManager.instance.ItemData[3];
            item6.Purchased = false;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "BLITTIME * " + GameManager.instance.BlitTime.ToString()))
        {
            GameManager.instance.BlitTime += 100;
        }

        // Writes grade S for every gun, passing stage numbers 1 to 30 to SetStageGrade.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "All gun Stage S"))
        {
            ArrayList arrAllGun = GameManager.instance.AllGun();
            foreach (GunData gun in arrAllGun)
            {
                for (int i = 0; i < 30; i++)   // 테스트를 위해 30개로 지정
                {
                    GameManager.instance.SetStageGrade(gun.strName, i + 1, (int)GRADE.GRADE_S);
                }
            }
        }
        // Only the gun named by strGun gets grade B, on stages 1 to 30.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Set All Stage B"))
        {
            for (int i = 0; i < 30; i++)   // 테스트를 위해 30개로 지정
            {
                GameManager.instance.SetStageGrade(GameManager.instance.strGun, i + 1, (int)GRADE.GRADE_B);
            }
        }

        // Steps of 0.01, ten times the step the TestSceneFourScript panel uses for the same
        // static.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HE_UP" + ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT))
        {
            ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT += 0.01f;
        }
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "HE_DN" + ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT))
        {
            ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT -= 0.01f;
        }

        // Fifth Col
        yPos = yStarPos;
        xPos = xPos + fButtonWidth + fTerm;

        if (GUI.Button(new Rect(xPos, yPos, fButtonWidth, fButtonHeight), "TodayTotalKill+100"))
        {
            GameManager.instance.TodayTotalKill += 100;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "TodayTotalKill-100"))
        {
            GameManager.instance.TodayTotalKill -= 100;
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Day + 1"))
        {
            GameManager.instance.DailyQuestDayVaule++;
        }

        // Decrements only while the day is above 1, so this button never takes it below 1; Day + 1
        // has no upper limit.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Day - 1"))
        {
            if (GameManager.instance.DailyQuestDayVaule > 1)
                GameManager.instance.DailyQuestDayVaule--;
        }

        // Sets up a day-30 state: 1000 kills today against 100 stored as BeforTodayTotalKill.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "30일간 1000Kill"))
        {
            GameManager.instance.DailyQuestDayVaule = 30;
            GameManager.instance.TodayTotalKill = 1000;
            GameManager.instance.BeforTodayTotalKill = 100;
        }

        // The remaining buttons open the Android email composer with one of several feedback
        // recipients, a shared subject line and an empty body.
        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Tstore"))
        {
            EtceteraAndroid.showEmailComposer("feedback.tstore@mail.example", "GUN ZOMIBE HELL GATE FEEDBACK(Android)", string.Empty, true);
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Reloaded"))
        {
            EtceteraAndroid.showEmailComposer("feedback.android@mail.example", "GUN ZOMIBE HELL GATE FEEDBACK(Android)", string.Empty, true);
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Premium"))
        {
            EtceteraAndroid.showEmailComposer("feedback.android@mail.example", "GUN ZOMIBE HELL GATE FEEDBACK(Android)", string.Empty, true);
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Amazom"))
        {
            EtceteraAndroid.showEmailComposer("feedback.amazon@mail.example", "GUN ZOMIBE HELL GATE FEEDBACK(Android)", string.Empty, true);
        }

        if (GUI.Button(new Rect(xPos, yPos += fPosTerm, fButtonWidth, fButtonHeight), "Hellgate"))
        {
            EtceteraAndroid.showEmailComposer("feedback.android@mail.example", "GUN ZOMIBE HELL GATE FEEDBACK(Android)", string.Empty, true);
        }
    }
}
