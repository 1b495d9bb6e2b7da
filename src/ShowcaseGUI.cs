/*
 * Keeps one GUI object alive across scene loads, switches on the floor tiles of each loaded scene,
 * and draws back and next buttons around a scene counter that wrap around the first `levels` build
 * scenes.
 */
using UnityEngine;

/*
 * This script is only for showcase of the scenes seen in the pictures.
 */
public class ShowcaseGUI : MonoBehaviour
{
    private static ShowcaseGUI instance;
    private int levels = 8;

    private void Start()
    {
        // A later copy destroys itself, so the first instance is the one that survives.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Runs the tile step for the starting scene as well; the level argument is not read.
        OnLevelWasLoaded(0);
    }

    private void OnLevelWasLoaded(int level)
    {
        GameObject tiles = GameObject.Find("Floor_Tile");
        if (tiles) 
        {
            // Only direct children of Floor_Tile are activated; a scene without that object is
            // left as it is.
            foreach (Transform tile in tiles.transform)
            {
                tile.gameObject.SetActive(true);
            }
        }
    }

    private void OnGUI()
    {
        int w = Screen.width;

        int bWidth = 30;
        int bHeight = 40;
        Rect r = new Rect(w - bWidth * 2 - 70, 10, bWidth, bHeight);
        // showcase scenes: back
        if (Application.loadedLevel > 0 && GUI.Button(r, "<"))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        else if (GUI.Button(r, "<"))
        {
            // Reached on scene 0, where it wraps back to index levels - 1, which is 7 with the
            // default 8.
            Application.LoadLevel(levels - 1);
        }

        // showcase scenes: 1/2
        GUI.Box(new Rect(w - bWidth - 70, 10, 60, bHeight), "Scene:\n" + (Application.loadedLevel + 1) + " / " + levels);

        // showcase scenes: next
        r = new Rect(w - bWidth - 10, 10, bWidth, bHeight);
        if (Application.loadedLevel < levels - 1 && GUI.Button(r, ">"))
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (GUI.Button(r, ">"))
        {
            // Reached on the last index, where it wraps to scene 0.
            Application.LoadLevel(0);
        }
    }
}
