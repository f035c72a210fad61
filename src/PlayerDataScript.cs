/*
 * Settings and purchase flags stored directly in PlayerPrefs through struct properties. Each
 * getter writes its default the first time its key is missing and then reads the stored value.
 * Setters clamp where needed and write straight back. The private fields only cache the last value
 * read or written, so PlayerPrefs stays the single source of truth.
 */
using UnityEngine;

public struct PlayerData
{
	public const		int				MAX_DECAL		= 5;
		
	#region Data Struct
	float 		m_fPlayTime;
	
	bool[]		m_arrDecal;
	
	/// <summary>
	/// When "Decal" is absent, five false values are stored first. The returned array is whatever
	/// PlayerPrefsX reads back, so its length follows the stored data.
	/// </summary>
	public bool[] ArrDecalPurchase
	{
		get
		{
			if (m_arrDecal == null)
				m_arrDecal = new bool[MAX_DECAL];
						
			if(!PlayerPrefs.HasKey("Decal"))
			{
				for(int i=0;i<MAX_DECAL;++i)
				{
					m_arrDecal[i]=false;
				}
				
				PlayerPrefsX.SetBoolArray("Decal",m_arrDecal);
			}
			
			m_arrDecal = PlayerPrefsX.GetBoolArray("Decal");
			
			return m_arrDecal;
		}
		
		// Stores the given array as is; its length is not checked against MAX_DECAL.
		set
		{		
			if (m_arrDecal == null)
				m_arrDecal = new bool[MAX_DECAL];
						
			m_arrDecal = value;
			
			PlayerPrefsX.SetBoolArray("Decal",m_arrDecal);
		}
	}
	
	#endregion
}

public struct OptionData
{
	public			const		float			MAX_GAME_SENSITIVITY			= 9.0f;
	public			const		float			MAX_SIM_ROTATION				= 10.0f;
	public			const		float			MAX_SIM_HORIZON					= 10.0f;
	public			const		float			FIRST_SIM_ROTATION				= 1.0f;
	public			const		float			FIRST_SIM_HORIZON				= 1.0f;
		
	#region Data Struct
	
	float		m_fSimGunRotation;
	float		m_fSimGunHorizon;
	
	float		m_fGameSensitivity;
	
	#region Seminental Setting
	
	/// <summary>
	/// Defaults to 1.0. Writes are clamped to 0 to 10; for example, 12.5 stores 10 and -1 stores 0.
	/// </summary>
	public float SimRotation
	{
		get
		{
			if(!PlayerPrefs.HasKey("SimRotation"))
			{
				PlayerPrefs.SetFloat("SimRotation",FIRST_SIM_ROTATION);
			}
			
			m_fSimGunRotation = PlayerPrefs.GetFloat("SimRotation",FIRST_SIM_ROTATION);
			
			return m_fSimGunRotation;
		}
		set
		{
			m_fSimGunRotation = value;
			
			if(MAX_SIM_ROTATION<m_fSimGunRotation)
				m_fSimGunRotation = MAX_SIM_ROTATION;
			if(0.0f>m_fSimGunRotation)
				m_fSimGunRotation = 0.0f;
			
			PlayerPrefs.SetFloat("SimRotation",m_fSimGunRotation);
		}
	}
	
	/// <summary>
	/// Same default and clamping as SimRotation, under the key "SimHorizon".
	/// </summary>
	public float SimHorizon
	{
		get
		{
			if(!PlayerPrefs.HasKey("SimHorizon"))
			{
				PlayerPrefs.SetFloat("SimHorizon",FIRST_SIM_HORIZON);
			}
			
			m_fSimGunHorizon = PlayerPrefs.GetFloat("SimHorizon",FIRST_SIM_HORIZON);
			
			return m_fSimGunHorizon;
		}
		set
		{
			m_fSimGunHorizon = value;
			
			if(MAX_SIM_HORIZON<m_fSimGunHorizon)
				m_fSimGunHorizon = MAX_SIM_HORIZON;
			if(0.0f>m_fSimGunHorizon)
				m_fSimGunHorizon = 0.0f;
			
			PlayerPrefs.SetFloat("SimHorizon",m_fSimGunHorizon);
		}
	}
	
	/// <summary>
	/// Defaults to off (0); only a stored 1 reads as true.
	/// </summary>
	public bool SimVibration
	{
		get
		{
			if(!PlayerPrefs.HasKey("SimVibration"))
			{
				PlayerPrefs.SetInt("SimVibration",0);
			}
			
			if(1==PlayerPrefs.GetInt("SimVibration",0))
				return true;
			
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("SimVibration",(value==true)?1:0);
		}
	}
	
	/// <summary>
	/// Defaults to on (1); any stored value other than 1 reads as false.
	/// </summary>
	public bool SimShake
	{
		get
		{
			if(!PlayerPrefs.HasKey("SimShake"))
			{
				PlayerPrefs.SetInt("SimShake",1);
			}
			
			if(1==PlayerPrefs.GetInt("SimShake",0))
				return true;
			
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("SimShake",(value==true)?1:0);
		}
	}
	
	#endregion
	
	
	
	/// <summary>
	/// Defaults to 4.5. Writes are clamped between FIRST_SIM_ROTATION (1.0) and 9.0; for example,
	/// 0.5 stores 1.0.
	/// </summary>
	public float GameSensitivity
	{
		get
		{
			if(!PlayerPrefs.HasKey("Sensitivity"))
			{
				m_fGameSensitivity = 4.5f;
				PlayerPrefs.SetFloat("Sensitivity",m_fGameSensitivity);
			}
			
			m_fGameSensitivity = PlayerPrefs.GetFloat("Sensitivity",4.5f);
			
			return m_fGameSensitivity;
		}
		
		set
		{
			m_fGameSensitivity = value;
			
			if(MAX_GAME_SENSITIVITY<m_fGameSensitivity)
				m_fGameSensitivity = MAX_GAME_SENSITIVITY;
			if(FIRST_SIM_ROTATION>m_fGameSensitivity)
				m_fGameSensitivity = FIRST_SIM_ROTATION;
			
			PlayerPrefs.SetFloat("Sensitivity",m_fGameSensitivity);
		}
	}
	
	/// <summary>
	/// Defaults to on; only a stored 1 reads as true.
	/// </summary>
	public bool GameVibration
	{
		get
		{
			if(!PlayerPrefs.HasKey("GameVibration"))
			{
				PlayerPrefs.SetInt("GameVibration",1);
			}
			
			if(1==PlayerPrefs.GetInt("GameVibration",0))
				return true;
			
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("GameVibration",(value==true)?1:0);
		}
	}
	
	/// <summary>
	/// Defaults to on, and the getter also falls back to 1 when reading.
	/// </summary>
	public bool GameHandler
	{
		get
		{
			if(!PlayerPrefs.HasKey("GameHandler"))
			{
				PlayerPrefs.SetInt("GameHandler",1);
			}
			
			if(1==PlayerPrefs.GetInt("GameHandler",1))
				return true;
			
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("GameHandler",(value==true)?1:0);
		}
	}
	#endregion
}

public class PlayerDataScript
{
	#region Normal Function
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	#endregion
}
