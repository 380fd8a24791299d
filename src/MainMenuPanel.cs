using UnityEngine;
using UnityEngine.UI;
public class MainMenuPanel : MonoBehaviour {
    public Button[] menuButtons;
	// Use this for initialization
	void Start () {
        // Enables buttons 0 through progress, which is progress + 1 buttons. For example, progress
        // 2 enables three buttons.
        int progress = PlayerPrefs.GetInt("Progress");
        for (int i = 0; i <= progress;i++ )
        {
            menuButtons[i].interactable = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
