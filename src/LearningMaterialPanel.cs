/*
 * Drives a drill-down of learning material. A clicked icon's sprite name is used as a Resources
 * path, and the sprites found there replace the icons; when there are none, the description page
 * of that name opens instead. Start lifts a saved Progress of 0 to 1, and MainMenuPanel reads that
 * value to enable menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LearningMaterialPanel : MonoBehaviour {
    public GameObject[] icons;
    public Sprite[] arrayOfIcon;
    int IndexNumber;
    public Transform[] descriptionPages;
    public GameObject descriptionContainer;
	// Use this for initialization
	void Start () {
        if(PlayerPrefs.GetInt("Progress")==0)
        {
            PlayerPrefs.SetInt("Progress", 1);
        }
        IndexNumber = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ButtonListner(GameObject icon)
    {
        string folderName=icon.GetComponent<Image>().sprite.name;
        LoadResources(folderName);
    }
    void LoadResources(string folderName)
    {
        Debug.Log(folderName);
        // LoadAll gives an empty array rather than null when the path holds no sprites.
        arrayOfIcon = Resources.LoadAll<Sprite>(folderName);
        if (arrayOfIcon.Length < 1)
        {
            Debug.Log("folderNotexist");
            for (int i = 0; i < descriptionPages.Length;i++ )
            {
                if(descriptionPages[i].name==folderName)
                {
                    descriptionContainer.transform.gameObject.SetActive(true);
                    descriptionContainer.transform.parent.gameObject.SetActive(true);
                    Debug.Log(descriptionPages[i]);
                    GameObject descriptionPage= Instantiate(descriptionPages[i].gameObject);
                    descriptionPage.transform.SetParent(descriptionContainer.transform,false);
                }
            }
        }
        else
        {
            UpdateNextButton();
        }
    }
    void UpdateNextButton()
    {
        int current = 0;
        // With IndexNumber at 0, sprites 0 to 3 go to icons 0 to 3, and each label then shows a
        // sprite name, which is the path the next click loads.
        for (int i = IndexNumber; i < IndexNumber + 4 ;i++ )
        {
            icons[current].GetComponent<Image>().sprite = arrayOfIcon[i];
            icons[current].GetComponent<Image>().SetNativeSize();
            icons[current].transform.GetChild(0).GetComponent<Text>().text = icons[current].GetComponent<Image>().sprite.name;
            current++;
        }
    }
}
