/*
 * Calls SetLeftPixel on each listed sprite every LateUpdate and switches all of them together
 * through Hide, starting with Hide(true).
 */
using UnityEngine;

public class SpriteUpdateScript : MonoBehaviour
{
	public Sprite[] m_arrSprite;

	void Start ()
	{
		ViewEnabled( true );
	}
	
	void Update ()
	{
		
	}

    void LateUpdate()
    {
        for (int i = 0; i < m_arrSprite.Length; i++)
        {
            if (m_arrSprite[i])
            {
                m_arrSprite[i].SetLeftPixel();
            }
        }
    }

	public void ViewEnabled( bool bView )
	{
        for (int i = 0; i < m_arrSprite.Length; i++)
        {
			if( m_arrSprite[i] )
			{
				if( m_arrSprite[i].renderer )
				{
					m_arrSprite[i].Hide( bView ) ;
				}
			}
		}
	}

    /// <summary>
    /// An iView of 0 maps to ViewEnabled(true); any other value maps to ViewEnabled(false).
    /// </summary>
    void View(int iView)
    {
        if (iView == 0)
        {
            ViewEnabled(true);
        }
        else
        {
            ViewEnabled(false);
        }
    }
}
