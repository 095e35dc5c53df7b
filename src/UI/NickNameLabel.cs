/*
 * Floats a racer's name over its vehicle in multiplayer races. Start picks the text or hides it,
 * and Update keeps the label above target, facing the camera.
 */
using System;
using UnityEngine;
using RacingGameKit;

namespace UI
{
    public class NickNameLabel : MonoBehaviour
    {
        public TextMesh nameText;
        /// <summary>
        /// Both target and index must be set before Start runs: Start reads index, and Update reads
        /// target.
        /// </summary>
        [NonSerialized]
        public Racer_Register target;
        [NonSerialized]
        public int index = -1;

        void Start()
        {
            switch (GameData.selectedLevel.levelType){
                case LevelType.MultiplayerClassic:        
                case LevelType.MultiplayerKnockout:
                    if (index == 0){
                        nameText.text = "me";
                    }else{
                        nameText.text = GameData.MuityplayerInfos[index].Nickname;
                    }
                    break;
                default:
                    nameText.gameObject.SetActive(false);
                    break;
            }
        }
        // Update is called once per frame
        void Update()
        {
            if (Camera.main == null)
            {
                return;
            }

            // The label moves only while the race is running; otherwise it stays where it was.
            if (GameStaticData.myRaceManager.raceState == RacingGameKit.RaceState.Started)
            {
                this.transform.position = target.transform.position + Vector3.up;
                this.transform.LookAt(Camera.main.transform);
                float distance = Vector3.Distance(this.transform.position, Camera.main.transform.position); //取得鏡頭和車子的距離

                // Scale grows with distance up to a cap: 75 units gives 0.5, and 150 or more gives
                // 1.
                float scale = Mathf.Clamp(distance / 150, 0, 1);
                transform.SetUniformLocalScale(scale);
            }
        }
    }
}
