using UnityEngine;

public class GameUILoader : MonoBehaviour
{
    //GameUI
	public GameObject GameUI;

	// Use this for initialization
	void Awake ()
	{
        //Load Game UI
        GameUI = ResourcesManager.LoadObjectPrefab("GameUI");
        // Moves the loaded UI far outside the scene so it stays out of view.
        GameUI.transform.position = new Vector3(10000f, 10000f, 10000f);
	}

}
