// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is printed with its data;
// nothing is sent anywhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public enum StoreType { Soft, Premium }

    public static class AnalyticsEvent
    {
        static AnalyticsResult Record(string name, IDictionary<string, object> data = null)
        {
            string line = name + (data == null ? "" : " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}");
            Debug.Log("[Analytics] " + line);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult StoreOpened(StoreType storeType) => Record("StoreOpened " + storeType);
        public static AnalyticsResult IAPTransaction(string context, float price, string itemId) => Record("IAPTransaction " + context + " " + price + " " + itemId);
        public static AnalyticsResult LevelStart(int index, IDictionary<string, object> data) => Record("LevelStart " + index, data);
        public static AnalyticsResult LevelComplete(int index, IDictionary<string, object> data) => Record("LevelComplete " + index, data);
        public static AnalyticsResult LevelSkip(int index, IDictionary<string, object> data) => Record("LevelSkip " + index, data);
        public static AnalyticsResult LevelQuit(int index, IDictionary<string, object> data) => Record("LevelQuit " + index, data);
        public static AnalyticsResult Custom(string name, IDictionary<string, object> data = null) => Record(name, data);
    }
}
