using UnityEngine;

namespace UI
{
    /// <summary>
    /// A title in the events centre (prefab Resources "EventTitle"): a tap shows its event.
    /// </summary>
    public class EventTitle : MonoBehaviour
    {
        public UILabel labTitle;
        public GameObject goBG;
        public GameObject goSelectedBG;
        public GameObject goNew;

        private static int selectedID;
        private EventData _data;

        /// <summary>
        /// The shown event's goals are redrawn each time the events centre opens, as their
        /// progress may have changed meanwhile.
        /// </summary>
        void OnEnable()
        {
            if (_data != null && selectedID == _data.id)
            {
                EventCenterDialog.instance.SetInfo(_data);
            }
        }

        void Update()
        {
            goBG.SetActive(selectedID != _data.id);
            goSelectedBG.SetActive(selectedID == _data.id);
        }

        public void UpdateInfo(EventData data, int index)
        {
            _data = data;
            labTitle.text = data.eventDesc;
            goNew.SetActive(data.isNew);
            // The first title selects itself so one event is shown on open.
            if (index == 0)
            {
                OnClick();
            }
        }

        void OnClick()
        {
            SoundManager.instance.PlayButtonClickEffect();
            selectedID = _data.id;
            EventCenterDialog.instance.SetInfo(_data);
            // Read state is saved under "Event" + id + "New", and the badge is refreshed.
            if (_data.isNew)
            {
                _data.isNew = false;
                CommonUtil.SetDataBool("Event" + _data.id + "New", false);
                goNew.SetActive(false);
                EventCenterButton.instance.UpdateEventInfo();
            }
        }
    }
}
