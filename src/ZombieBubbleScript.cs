/*
 * Drives a bubble enemy whose death is a short sequence instead of an immediate removal.
 * DeadZombie makes it unhittable, reports the kill, then plays a pop and a drop. Update applies
 * gravity during the drop. Once it falls below m_fFirstPosY, DropWait turns it at random and sets
 * it running sideways until it passes x ±2 and is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieBubbleScript : ZombieScript
{
    private float m_fVerticalDropSpeed;
    private float m_fVerticalRunSpeed;
    /// <summary>
    /// Downward acceleration during the drop and sideways acceleration during the run, in units per
    /// second squared.
    /// </summary>
    private float GRAVITY = 10f;
    private float GRAVITY_RUN = 3.5f;

    /// <summary>
    /// Height below which the drop ends and the bounce begins.
    /// </summary>
    public float m_fFirstPosY = -0.5f;

    public string m_strAniPop;

    public string m_strAniDrop;

    public string m_strAniRun;

    public string m_strAniBounce;

    private bool m_bDropState;

    private bool m_bRunstate;

    private bool m_bRand;

    public override void ViewDamage()
    {
        if (this.m_bDamage)
        {
            Vector3 offset = this.m_sprite.offset;
            float fMove = Mathf.Abs(offset.x);
            // The magnitude is clamped at zero, so the shake settles instead of swinging back out.
            fMove = Mathf.Max(0f, fMove - Time.deltaTime * this.m_fDamageMoveDecrease);
            if (0f < offset.x)
            {
                fMove *= -1f;
            }
            offset.x = fMove;
            this.m_sprite.SetOffset(offset);
            // Ends the shake once the offset has decayed inside ±m_fDamageMoveEnd or stopped at zero.
            if (0f == offset.x || (this.m_fDamageMoveEnd > offset.x & -this.m_fDamageMoveEnd < offset.x))
            {
                this.EndDamageView();
            }
        }
    }

    public override IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
    {
        // Layer 2 (Ignore Raycast) on the body and its first child stops further hits during the
        // death sequence.
        gameObject.layer = 2;
        if (0 < transform.GetChildCount())
        {
            transform.GetChild(0).gameObject.layer = 2;
        }
        if (!this.m_bMoveEnd)
        {
            // Sent to every script on the object, but only while it is still moving.
            SendMessage("SetScript", false);
        }
        yield return new WaitForSeconds(0.1f);
        // The 0.1 s delay means the manager counts the kill after the layer change.
        this.m_objZombieManager.ZombieDead(bHeadShot, bComboShot);
        yield return new WaitForSeconds(0.1f);
        animation.Stop();
        animation.Play(this.m_strAniPop);
        yield return new WaitForSeconds(0.2f);
        animation.Stop();
        animation.Play(this.m_strAniDrop);
        // Hands control to Update's drop branch; m_fVerticalDropSpeed starts from its current
        // value, zero the first time.
        this.m_bDropState = true;
        yield break;
    }

    public override void Update()
    {
        if (!this.m_bOn)
        {
            return;
        }
        if (this.m_bHide)
        {
            if (this.m_objZombieManager.GetZombieTiem() > this.m_fViewTime)
            {
                this.Show();
            }
            return;
        }
        this.m_fTime += Time.deltaTime;
        this.Appearance();
        if (this.m_bMoveEnd)
        {
            this.Attack();
        }
        if (this.m_bDropState)
        {
            // Speed grows downward by 10 each second; Translate moves along the object's local
            // axes.
            this.m_fVerticalDropSpeed -= this.GRAVITY * Time.deltaTime;
            transform.Translate(new Vector3(0f, this.m_fVerticalDropSpeed) * Time.deltaTime);
            if (this.m_fFirstPosY > transform.position.y)
            {
                this.m_bDropState = false;
                StartCoroutine(this.DropWait());
            }
        }
        if (this.m_bRunstate)
        {
            this.m_fVerticalRunSpeed -= this.GRAVITY_RUN * Time.deltaTime;
            // Run speed starts at zero and only decreases, so the bubble accelerates along its
            // local negative x; the turn in DropWait decides which world side that is.
            transform.Translate(new Vector3(this.m_fVerticalRunSpeed, 0f) * Time.deltaTime);
            if (transform.position.x < -2f || transform.position.x > 2f)
            {
                // Destruction is delayed 0.5 s after the bubble passes x ±2.
                UnityEngine.Object.Destroy(gameObject, 0.5f);
            }
        }
    }

    public IEnumerator DropWait()
    {
        bool[] arrayRand = new bool[]
        {
            true,
            false
        };
        // Fair coin: half the time the bubble turns 180° about y before running.
        this.m_bRand = arrayRand[UnityEngine.Random.Range(0, 2)];
        if (!this.m_bRand)
        {
            transform.Rotate(new Vector3(0f, 180f, 0f));
        }
        animation.Stop();
        animation.Play(this.m_strAniBounce);
        // Running starts with the bounce clip, and after ALPHA_TIME the run clip replaces it.
        this.m_bRunstate = true;
        yield return new WaitForSeconds(ZombieScript.ALPHA_TIME);
        animation.Stop();
        animation.Play(this.m_strAniRun);
        yield break;
    }
}
