/*
 * Builds a horizontal strip of level panels inside a ScrollRect and snaps the strip to the
 * selected panel. StartLoad creates one panel per level and sets its title, preview and lock
 * overlay from the saved settings. It lays the panels out left to right and stores in pansPos the
 * content position that centres each one. FixedUpdate then scales each panel by its distance from
 * the centre and, when no drag is active, eases the content toward pansPos[selectedPanID].
 * Scrolling records the position when a drag starts, and SelectPage steps the selection by one
 * after a drag of more than 150 units.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.IO;
using System.Text.RegularExpressions;



 public class SnapScrolling : MonoBehaviour
    {
        
        [Header("Controllers")]
        public int                  panCount;
        [Range(0, 500)]
        public int                  panOffset;
        [Range(0, 20)]
        public float                snapSpeed;
        [Range(0, 10)]
        public float                scaleOffset;
        [Range(1, 20)]
        public float                scaleSpeed;
        [Range(100, 2000)]
        public float                scrollinertia;
    
        [Header("Other Objects")]
        public GameObject           panPrefab;
        public ScrollRect           scrollRect;
        public GameObject           UIManager;
    
       private GameObject[]        instPans;
       private Vector2[]           pansPos;
       private Vector2[]           pansScale;
   
         
       private RectTransform       contentRect;
       private Vector2             contentVector;
   
       private int                 selectedPanID;
       
       private bool                isScrolling;
       private bool                ButtonTap;
       private bool                LevelAdd;
       private bool                delay;
       private float               pos_save;
     
        public static SettingsClass SettingsJSON = new SettingsClass();
        /// <summary>
        /// Each name serves as the panel title, with underscores shown as spaces, and as the
        /// texture path under Resources/Levels. StartLoad indexes this array by panel number, so
        /// panCount cannot exceed its six entries.
        /// </summary>
        private string[] level_list = new string[] { "The_begin", "Seclab_1", "Seclab_2", "Seclab_3", "Seclab_4", "Seclab_5" };
    
    
       void StartLoad(int LoadpanCount)
       {
        scrollRect.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        delay = false;
      

        panCount = LoadpanCount;

        contentRect = GetComponent<RectTransform>();

        instPans = new GameObject[panCount];
        pansPos = new Vector2[panCount];
        pansScale = new Vector2[panCount];

        
        for (int i = 0; i < panCount; i++)
            {
                instPans[i] = Instantiate(panPrefab, transform, false);


            instPans[i].name = "L" + i;

                Text[] text = instPans[i].transform.GetComponentsInChildren<Text>();
        
               
                text[0].text = Regex.Replace(level_list[i], "_", " ");
                
                string name_old = level_list[i];
                // Every closure in a for loop shares the same variable i, so these copies give
                // each button its own level name and index.
                int sav_count = i;
                Button button = instPans[i].GetComponent<Button>();
                button.onClick.AddListener(delegate { GoLevel(name_old, sav_count); });

                // includeInactive is true so that the hidden lock overlay at img[2] is found.
                // img[1] receives the level preview.
                Image[] img = instPans[i].transform.GetComponentsInChildren<Image>(true);
        
                text[0].gameObject.transform.localPosition = new Vector3(text[0].gameObject.transform.localPosition.x, text[0].gameObject.transform.localPosition.y-14f, text[0].gameObject.transform.localPosition.z);

                Texture2D texture = (Texture2D)Resources.Load("Levels/" + level_list[i], typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
              
                img[1].sprite = sprite;
         
                if (i > 0)
                {
                        string levelparams = File.ReadAllText(Application.persistentDataPath + "/settings");
                        JsonUtility.FromJsonOverwrite(levelparams, SettingsJSON);
      
                        // Panel i is locked when fewer than i progress entries are saved. With 2
                        // entries, panels 0 to 2 are open and panel 3 shows the lock. Panel 0 is
                        // never locked, and GoLevel applies the same rule.
                        if (SettingsJSON.lev_progress.Count< i)
                        {
                            img[2].gameObject.SetActive(true);
                        }
                        
          
                   
                }

                if (i > 0)
                {
                    // Each panel sits one prefab width plus panOffset to the right of the previous
                    // one. pansPos holds the negated position, which is the content offset that
                    // brings that panel to the origin. pansPos[0] therefore keeps its default of
                    // zero, and later entries are more negative.
                    instPans[i].transform.localPosition = new Vector2(instPans[i - 1].transform.localPosition.x + panPrefab.GetComponent<RectTransform>().sizeDelta.x + panOffset, instPans[i].transform.localPosition.y);

                    pansPos[i] = -instPans[i].transform.localPosition;
                }

            

            }
         // FixedUpdate does nothing until this flag is set, because it needs the arrays and
         // contentRect filled above.
         LevelAdd = true;
 
        print("Start LOAD");
       
        Invoke("TimerDelay", 0.3f);
    }

    public void TimerDelay()
    {
       
        delay = true;
    }

    public void GoLevel(string levName, int nn)
    {
        if (GB.LevelMenu == "playgame")
        {
            string levelparams = File.ReadAllText(Application.persistentDataPath + "/settings");
            JsonUtility.FromJsonOverwrite(levelparams, SettingsJSON);

            // Opens the level only when at least nn progress entries exist, which matches the lock
            // overlay set in StartLoad.
            if (SettingsJSON.lev_progress.Count >= nn)
            {
                UIManager.SendMessage("SelStoryLevel", levName);
            }
        }     
    }

    private void FixedUpdate()
        {
        
          if (LevelAdd == true)
          {
                
                // pansPos falls from zero at the first panel, so this stops inertia once the
                // content has moved past either end while it is not being dragged.
                if (contentRect.anchoredPosition.x >= pansPos[0].x && !isScrolling || contentRect.anchoredPosition.x <= pansPos[pansPos.Length - 1].x && !isScrolling)
                {
                    scrollRect.inertia = false;
                }

                float nearestPos = float.MaxValue;
                for (int i = 0; i < panCount; i++)
                {
              
                float _distance = Mathf.Abs(contentRect.anchoredPosition.x - pansPos[i].x);
                    if (_distance < nearestPos & !ButtonTap)
                    {
                      
                        nearestPos = _distance;
                    }

                    if (ButtonTap & !isScrolling)
                    {
                         nearestPos = _distance;
                      }
                    if (isScrolling)
                    {
                        ButtonTap = false;
                    }

          
                    // Example with panOffset 100 and scaleOffset 1: distance 200 gives 0.5,
                    // distance 50 gives 2, which is clamped to 1, and distance 0 gives infinity,
                    // which is also clamped to 1. The 0.3 added below puts the target scale
                    // between 0.8 and 1.3.
                    float scale = Mathf.Clamp(1 / (_distance / panOffset) * scaleOffset, 0.5f, 1f);

                    pansScale[i].x = Mathf.SmoothStep(instPans[i].transform.localScale.x,scale+0.3f, scaleSpeed * Time.fixedDeltaTime);
                    pansScale[i].y = Mathf.SmoothStep(instPans[i].transform.localScale.y,scale+0.3f, scaleSpeed * Time.fixedDeltaTime);
                    instPans[i].transform.localScale = pansScale[i];
            }

                float scrollVelocity = Mathf.Abs(scrollRect.velocity.x);
                if (scrollVelocity < scrollinertia && !isScrolling)
                 {
                    scrollRect.inertia = false;   
                 }

                // Snapping waits until the drag has ended and the fling speed has dropped to
                // scrollinertia or below. SmoothStep then closes part of the remaining gap on each
                // step.
                if (isScrolling || scrollVelocity > scrollinertia) return;

                contentVector.x = Mathf.SmoothStep(contentRect.anchoredPosition.x, pansPos[selectedPanID].x, snapSpeed * Time.fixedDeltaTime);
                contentRect.anchoredPosition = contentVector;

           
        }

        }

        public void Scrolling(bool scroll)
        {
            isScrolling = scroll;
            if (scroll)
            {
            scrollRect.inertia = true;
            pos_save = contentRect.anchoredPosition.x;
            }
            
        }

       /// <summary>
       /// Compares the content position with the one saved when the drag began. For a pos_save of
       /// -400, ending below -550 selects the next panel and ending above -250 selects the previous
       /// one, clamped to the first and last panels.
       /// </summary>
       public void SelectPage()
        {

        if (contentRect.anchoredPosition.x < pos_save - 150)
        {
            if (selectedPanID < panCount - 1)
            {
                selectedPanID++;
            }

            ButtonTap = true;
        }

        if (contentRect.anchoredPosition.x > pos_save + 150)
        {
            if (selectedPanID > 0)
            {
                selectedPanID--;
            }
            ButtonTap = true;

        }

        }

    private void Update()
    {
       
    }
    }
