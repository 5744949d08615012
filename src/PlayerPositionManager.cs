/*
 * Sets up the level chosen by the static currentLevel. Awake shows the blocking overlay, keeps
 * that level's item object and destroys the others. 0.2 seconds after Start, the selected truck
 * moves to the matching spawn point, the other spawn points and the overlay are hidden, the camera
 * routine starts, and GameManager is asked to show the objectives.
 */
using UnityEngine;

    public class PlayerPositionManager : MonoBehaviour
    {
        public CameraManager camManager;
        public GameManager mGameManager;
        public GameObject[] playerPositions;
        public GameObject[] levelItems;
        public GameObject playerHolder;
        public GameObject blockOut;
        public static int currentLevel;

        // Use this for initialization
        void Awake()
        {
            blockOut.SetActive(true);
            showHideLevelItems(currentLevel);
        }

        void Start()
        {
            // Every Start in the scene runs in the first frame, before this delayed call places
            // the player.
            Invoke("playerPosition", 0.2f);

        }

        void playerPosition()
        {
            setPlayerPosition(currentLevel);
            blockOut.SetActive(false);
            mGameManager.showObjectives();
        }

        void showHideLevelItems(int num)
        {
            for (int i = 0; i < levelItems.Length; i++)
            {
                if (i == num)
                {
                    levelItems[i].SetActive(true);
                }
                else
                {
                    Destroy(levelItems[i]);
                }
            }
        }
        //selecting the position of the player in level
        void setPlayerPosition(int num)
        {
            for (int i = 0; i < playerPositions.Length; i++)
            {
                if (i == num)
                {
                    // SELECTED_TRUCK, set on the vehicle selection screen, is used as a child
                    // index, so playerHolder's children must follow the selection order.
                    playerHolder.transform.GetChild(TruckSwitchManager.SELECTED_TRUCK).gameObject.transform.position = playerPositions[i].transform.position;
                    playerHolder.transform.GetChild(TruckSwitchManager.SELECTED_TRUCK).gameObject.transform.rotation = playerPositions[i].transform.rotation;
                    camManager.StartCamRoutine();

                }
                else
                {
                    playerPositions[i].SetActive(false);
                }
            }
        }

        //returning the current level
        public GameObject GetCurrentLevel()
        {
            // The other entries were destroyed in Awake, so only the current index refers to a
            // live object.
            return levelItems[currentLevel];
        }
    }
