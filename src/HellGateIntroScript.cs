/*
 * Hides the hell-gate intro set once it has played: SetEndScript deactivates the six side pieces
 * under HellGateBack, the door and six wall children, then disables this component; Start and
 * Update are empty.
 */
using UnityEngine;

public class HellGateIntroScript : MonoBehaviour {

	void Start () 
    {
	
	}

    void SetEndScript()
    {
        // Each FindChild lookup needs the exact child name; a missing child returns null and the
        // following .gameObject throws, which stops the rest of the teardown.
        GameObject _objparent = transform.FindChild("HellGateBack").gameObject;

        _objparent.transform.FindChild("L1").gameObject.SetActive(false);
        _objparent.transform.FindChild("L2").gameObject.SetActive(false);
        _objparent.transform.FindChild("L3").gameObject.SetActive(false);
        
        _objparent.transform.FindChild("R1").gameObject.SetActive(false);
        _objparent.transform.FindChild("R2").gameObject.SetActive(false);
        _objparent.transform.FindChild("R3").gameObject.SetActive(false);

        transform.FindChild("HellGateDoor").gameObject.SetActive(false);

        transform.FindChild("HellGateWallA").gameObject.SetActive(false);
        transform.FindChild("HellGateWallB").gameObject.SetActive(false);
        transform.FindChild("HellGateWallC1").gameObject.SetActive(false);
        transform.FindChild("HellGateWallC2").gameObject.SetActive(false);
        transform.FindChild("HellGateWallD1").gameObject.SetActive(false);
        transform.FindChild("HellGateWallD2").gameObject.SetActive(false);
        
        GetComponent<HellGateIntroScript>().enabled = false;
    }

	void Update () 
    {
	
	}
}
