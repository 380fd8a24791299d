/*
 * Pages through sprites loaded from a Resources folder, showing up to four at a time on buttons
 * with each sprite's name as the label. LoadMaterial loads a folder and shows its first page.
 * While status is LearningMaterial, changescenes loads the folder named by the clicked button's
 * first-child sprite. Paging shares arrayindexer and nextbackchecker, which together track which
 * side of the shown page the index sits on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class generateitems : MonoBehaviour
{
    public List<Sprite> sprites;
    public Sprite[] arrayoficons;
    public GameObject[] buttons;
    
    int arrayindexer;
    bool nextbackchecker;
    public mode status;
    public enum mode
    {
        LearningMaterial,
        TrafficSign,
        TrafficLights,
        TrafficRules,
        TricksofDriving
    }
    void Start()
    {
        arrayoficons = Resources.LoadAll<Sprite>("LearningMaterial");
        
        arrayindexer=0;
        nextbackchecker=false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadMaterial(string modename)
    {
    
        status=mode.TrafficSign;
        arrayoficons=Resources.LoadAll<Sprite>(modename);
        arrayindexer=0;
        nextbackchecker=false;
        updatenextbuttons();
        Debug.Log(arrayoficons[0].name);
    }
    void updateButtons()
    {

    }
    /// <summary>
    /// A forward step leaves arrayindexer just past the shown page, and a back step leaves it just
    /// before it. Switching from back to forward first adds 8 to jump over the shown page. Trace:
    /// from 0 it shows 0-3 and ends at 4, then the next call shows 4-7 and ends at 8.
    /// </summary>
    public void updatenextbuttons()
    {
        if(nextbackchecker)
        {
            arrayindexer+=8;
            nextbackchecker=false;

        }
        // Fills at most four buttons and stops early at the end of the sprite array; buttons needs
        // at least four entries.
        for(int i=arrayindexer;i<arrayindexer+4 && i<arrayoficons.Length ;i++)
        {   
            buttons[i-arrayindexer].GetComponent<Image>().sprite=arrayoficons[i];
            buttons[i-arrayindexer].GetComponentInChildren<Text>().text=arrayoficons[i].name;
            buttons[i-arrayindexer].GetComponent<Image>().SetNativeSize();
        }
        arrayindexer+=4;
    }
    /// <summary>
    /// Mirrors updatenextbuttons: switching from forward to back subtracts 8, so from 8 it shows
    /// 0-3 and ends at -4. A further back step finds the index below zero and returns to the
    /// LearningMaterial folder.
    /// </summary>
    public void updatepreviousbuttons()
    {
            if(!nextbackchecker)
            {
                arrayindexer-=8;
                nextbackchecker=true;
  
            }
                if(arrayindexer<0)
                {
                    LoadMaterial("LearningMaterial");
                    status=mode.LearningMaterial;
                    return;
                }
            for(int i=arrayindexer;i<arrayindexer+4 && i<arrayoficons.Length ;i++)
            {
                buttons[i-arrayindexer].GetComponent<Image>().sprite=arrayoficons[i];
                buttons[i-arrayindexer].GetComponentInChildren<Text>().text=arrayoficons[i].name;
                buttons[i-arrayindexer].GetComponent<Image>().SetNativeSize();
            }
            arrayindexer-=4;
        
    }
    public void changescenes(GameObject button)
    {
        if(status==mode.LearningMaterial)
        {
        LoadMaterial(
        button.transform.GetChild(0).GetComponent<Image>().sprite.name );
        status=mode.TrafficLights;
        }
    
    }

}
