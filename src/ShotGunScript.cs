/*
 * Shotgun built on GunScript: each Fire casts nine rays from a fixed 3×3 screen grid, sorts what
 * they hit by tag, then applies damage to the gathered zombies in separate passes. Items are
 * collected as they are hit, and Weapon-tagged objects are damaged at once. Two hit-effect
 * instances created in Awake are reused in turn by GunHitEffect, which both the ray loop and
 * BloodEffect call.
 */
using UnityEngine;
using System.Collections;

public class ShotGunScript : GunScript
{
    private const float Value = 40f;
    /// <summary>
    /// Only two effect objects exist, so with up to nine rays, and enemy hits drawing two effects,
    /// each new effect moves one already placed earlier in the same shot.
    /// </summary>
    private GameObject[] m_objGunEffect = new GameObject[2];
    #region Damage Mesh Set

    /// <summary>
    /// Grid points sit 40 pixels apart around the screen centre, using the Screen size at creation,
    /// so later resolution changes don't move them. E.g. on 1280×720 the centre ray is at (640,
    /// 360) and the top-left at (600, 400), since screen y grows upward.
    /// </summary>
    protected Vector3[] arrVec = new Vector3[]{ new Vector3(Screen.width/2-Value, Screen.height/2+Value, 0),
                                                new Vector3(Screen.width/2,       Screen.height/2+Value, 0),
                                                new Vector3(Screen.width/2+Value, Screen.height/2+Value, 0),
                                                new Vector3(Screen.width/2-Value, Screen.height/2,       0),
                                                new Vector3(Screen.width/2,       Screen.height/2,       0),
                                                new Vector3(Screen.width/2+Value, Screen.height/2,       0),
                                                new Vector3(Screen.width/2-Value, Screen.height/2-Value, 0),
                                                new Vector3(Screen.width/2,       Screen.height/2-Value, 0),
                                                new Vector3(Screen.width/2+Value, Screen.height/2-Value, 0)};
    #endregion

    int HitCount = 0;
        
    protected ArrayList m_arrHitHeadShot = new ArrayList();
    protected ArrayList m_arrHitDamage = new ArrayList();

    void Awake()
    {
        GameObject ZombieDamge = Resources.Load("Game/ZombieDamage2") as GameObject;

        for(int i = 0 ; i < 2; i++)
        {
            m_objGunEffect[i] = Instantiate(ZombieDamge) as GameObject;
            m_objGunEffect[i].transform.position = new Vector3(0, 1000f);
        }
    }

    protected override void Fire()
    {
        m_fTimeReFire = 0;

        aniFire.Play("Fire_01");

        m_sFpsManager.CrossHairFire();

        // Total counts one per shot while accuracy counts one per ray that hits, so a single shot
        // can add up to 9 to m_fAccuracyFire.
        m_fTotalFire += 1.0f;

        m_arrHitHeadShot.Clear();
        m_arrHitDamage.Clear();

        #region Raycast to Damage

        RaycastHit hit;
        // Items already collected this shot; a destroyed item lingers until frame end and may be
        // hit by later rays, so this list stops a double pickup.
        ArrayList arrItemTaken = new ArrayList();

        for (int i = 0; i < arrVec.Length;++i)
        {
            Ray ray = Camera.main.ScreenPointToRay(arrVec[i]);
  
            if (Physics.Raycast(ray, out hit ))
            {
                GameObject col = hit.collider.gameObject;

                GunHitEffect(hit.point,true);
                 
                if (hit.collider.CompareTag("Enemy"))
                {
                    // A zombie hit by several rays is listed once per ray and so receives that
                    // many Damage calls; e.g. three body rays deal three times fDamage.
                    m_arrHitDamage.Add(col);
                    
                    m_fAccuracyFire += 1.0f;

                    BloodEffect(hit.point, false);
                }
                else if (hit.collider.CompareTag("Bubble"))
                {
                    // Bubble-tagged objects need a ZombieScript too, since the damage pass fetches
                    // one from every listed object.
                    m_arrHitDamage.Add(col);
                    
                    m_fAccuracyFire += 1.0f;
                }
                else if (hit.collider.CompareTag("Weapon"))
                {
                    col.SendMessage("Damage");
                    
                    m_fAccuracyFire += 1.0f;
                }
                else if (hit.collider.CompareTag("EnemyHead"))
                {
                    // The head collider's parent must hold the ZombieScript.
                    m_arrHitHeadShot.Add(col.transform.parent.gameObject);

                    BloodEffect(hit.point, true);

                    m_fAccuracyFire += 1.0f;
                }
                else if (hit.collider.CompareTag("ItemHp") && !arrItemTaken.Contains(col))
                {
                    col.SendMessage("Damage", gameObject);
                    arrItemTaken.Add(col);

                    m_fAccuracyFire += 1.0f;
                }
                else if (hit.collider.CompareTag("ItemShell") && !arrItemTaken.Contains(col))
                {
                    Destroy(col);
                    arrItemTaken.Add(col);

                    int TempTotalCount = m_iShellTotalCount;
                    int Bullet = 0;

                    #region ItemShell Get Bullet
                    // 아이템을 먹으면 현재 총기의 탄창의 2배를 토탈 탄창에 증가 시킨다
                    if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
                    {
                        // Hell gate mode grants one iTotalBullet of reserve ammo and other modes
                        // grant two; e.g. iTotalBullet 30 with 60 in reserve gives 120 outside
                        // hell gate and 90 inside.
                        Bullet += m_CurrentdataGun.iTotalBullet;
                    }
                    else
                    {
                        Bullet += m_CurrentdataGun.iTotalBullet * 2;
                    }

                    TempTotalCount += Bullet;
                    #endregion

                    if (m_bReloadFree)
                    {
                        // 보급 보조장약 아이템이 활성화 되어 있다면 현재 탄창에도 추가시킨다.
                        m_iShellCount += Bullet;

                        if (m_txtShellCount)
                        {
                            m_txtShellCount.text = m_iShellCount.ToString();
                        }
                    }

                    ChangeTotalShell(TempTotalCount); // 토탈 탄창 갱신

                    m_fAccuracyFire += 1.0f;
                }
            }
        }
        #endregion

        // Headshot zombies keep the flag set through the body-damage pass below; the two reset
        // loops clear it on every zombie touched so it does not carry into the next shot.
        for (int i = 0; i < m_arrHitHeadShot.Count; i++)
        {
            GameObject obj = (GameObject)m_arrHitHeadShot[i];
            ZombieScript sZombie = obj.GetComponent<ZombieScript>();
            sZombie.SetHeadShot(true);
            sZombie.HeadShot(m_CurrentdataGun.fDamage);
        }

        for (int i = 0; i < m_arrHitDamage.Count; i++)
        {
            GameObject obj = (GameObject)m_arrHitDamage[i];
            ZombieScript sZombie = obj.GetComponent<ZombieScript>();
            sZombie.Damage(m_CurrentdataGun.fDamage);
        }

        for (int i = 0; i < m_arrHitHeadShot.Count; i++)
        {
            GameObject obj = (GameObject)m_arrHitHeadShot[i];
            ZombieScript sZombie = obj.GetComponent<ZombieScript>();
            sZombie.SetHeadShot(false);
        }

        for (int i = 0; i < m_arrHitDamage.Count; i++)
        {
            GameObject obj = (GameObject)m_arrHitDamage[i];
            ZombieScript sZombie = obj.GetComponent<ZombieScript>();
            sZombie.SetHeadShot(false);
        }

        objGun.animation.Stop();

        // In berserk mode the shot animation with the _b1 suffix is played instead.
        if( m_eBerserk == BERSERK_MODE.BerserkNon )
            objGun.animation.Play(strShot);
        else
        {
            string str = strShot + "_b1";
            objGun.animation.Play(str);
        }
        DecreaseShell();
    }

    public override void BloodEffect(Vector3 vPos, bool bHead)
    {
        // Enemy hits thus get a second, unjittered hit effect at the hit point besides the
        // jittered one from the ray loop.
        base.BloodEffect(vPos, bHead);
        GunHitEffect(vPos);
    }
    
    void GunHitEffect(Vector3 vPos, bool bEffectCheck = false)
    {
        if (bEffectCheck)
        {
            // The offset is 0.1 to 0.5 world units; iSide is 0 or 1 because the int Range excludes
            // its maximum, which gives an even split between up-left and straight up.
            float fOffset = Random.Range(0.1f, 0.5f);
            int iSide = Random.Range(0, 2);

            if (iSide == 1)
            {
                vPos.x -= fOffset;
                vPos.y += fOffset;
            }
            else
            {
                vPos.y += fOffset;
            }
        }

        m_objGunEffect[HitCount].transform.position = vPos;
        m_objGunEffect[HitCount].transform.GetChild(0).animation.Play("ZombieDamage2");

        HitCount++;

        if(HitCount >= 2)
        {
            HitCount = 0;
        }
    }
}
