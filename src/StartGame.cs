/*
 * Handles the start-screen buttons. A new game takes the first free of three save slots and loads
 * scene 0. When all three save files exist, it swaps to buttons that choose a slot to overwrite,
 * and Escape backs out of that choice. The load button opens scene 1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    [SerializeField] GameObject normalButtons, overrideSaveButtons;
    bool chooseOverride;

    public void StartScene()
    {
        int i = FindSaveSlot();

        // 3 means all three slot files exist.
        if (i == 3)
        {
            ChooseOverride();
        }
        else
        {
            Game.saveLocation = i;
            Game.LoadThatScene(0);
        }
    }

    public void LoadLoadScene()
    {
        SceneManager.LoadScene(1);
    }

    void ChooseOverride()
    {
        normalButtons.SetActive(false);
        overrideSaveButtons.SetActive(true);
        chooseOverride = true;
    }

    /// <summary>
    /// The slot buttons 1 to 3 select indices 0 to 2.
    /// </summary>
    public void SaveSlot1()
    {
        Game.saveLocation = 0;
        Game.LoadThatScene(0);
    }    
    public void SaveSlot2()
    {
        Game.saveLocation = 1;
        Game.LoadThatScene(0);
    }    
    public void SaveSlot3()
    {
        Game.saveLocation = 2;
        Game.LoadThatScene(0);
    }

    int FindSaveSlot()
    {
        // Returns the first index with no file; 3 survives only if files 0, 1 and 2 all exist. For
        // example, with only file 1 missing, i=0 sets 3, then i=1 sets 1 and breaks.
        int emptySlot = 0;
        for (int i = 0; i < 3; i++)
        {
            if (!File.Exists(Application.persistentDataPath + "/Saved_Game" + i + ".sav"))
            {
                emptySlot = i;                
                break;
            }
            emptySlot = 3;
        }
        return emptySlot;
    }

    private void Update()
    {
        // Only acts while the overwrite choice is showing.
        if(Input.GetKeyDown(KeyCode.Escape) && chooseOverride)
        {
            normalButtons.SetActive(true);
            overrideSaveButtons.SetActive(false);
            chooseOverride = false;
        }
    }
}
