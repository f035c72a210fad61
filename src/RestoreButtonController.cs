/*
 * On each enable, shows the restore button and iOS group on iPhone, or the shop text and Android
 * group on Android; other platforms leave all four objects unchanged.
 */
using UnityEngine;

public class RestoreButtonController : MonoBehaviour 
{

	public GameObject go_Restore;
	public GameObject go_ShopText;
	public GameObject go_AndroidGp;
	public GameObject go_IOSGp;

	void OnEnable()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			go_Restore.SetActive(false);
			go_ShopText.SetActive(true);
			go_AndroidGp.SetActive(true);
			go_IOSGp.SetActive(false);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			go_Restore.SetActive(true);
			go_ShopText.SetActive(false);
			go_AndroidGp.SetActive(false);
			go_IOSGp.SetActive(true);
		}
	}
}
