using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UI
{
    /// <summary>
    /// 活动数据: one running event as the server's GetEvents sends it. The times are seconds for
    /// UIInfo.GetTime; a finishTime of 0 has no end.
    /// </summary>
    [Serializable]
    public class EventData
    {
        public int id;
        public long startTime;
        public long finishTime;
        public string eventDesc;
        public Dictionary<int, EventContent> contents;

        /// <summary>
        /// Client-side only: read from stored data ("Event{id}New") by EventController.
        /// </summary>
        [JsonIgnore]
        public bool isNew = true;
    }

    /// <summary>
    /// One goal of an event: reach target in the type's count to claim the award.
    /// </summary>
    [Serializable]
    public class EventContent
    {
        public int id;
        public EventContentType type;
        public string desc;
        public int target;

        /// <summary>
        /// [award type, count] pairs, with the award types of CommonUtil.setLocalRewardByType.
        /// </summary>
        public int[][] award;

        /// <summary>
        /// The player's state (GetEventsState, then CollectDataByType and the claim).
        /// </summary>
        [JsonIgnore]
        public int eventId;
        [JsonIgnore]
        public int progress;
        [JsonIgnore]
        public bool received;

        public bool IsDone()
        {
            return progress >= target;
        }
    }
}
