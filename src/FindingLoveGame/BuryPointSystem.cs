/*
 * Sends analytics events through IADSystem.OnEvent and maps game positions to event ID strings.
 * UpLoadData either sends on every call or, for one-time events, records 1 in storage under the
 * event ID itself so the event is sent at most once per stored profile. The three mapping methods
 * are fixed lookup tables; each returns an empty string for any input it does not list.
 */
using UnityEngine;
using QFramework;
using Common;

namespace FindingLoveGame
{
    public class BuryPointSystem : AbstractSystem,IBuryPointSystem
    {
        protected override void OnInit(){}

        /// <summary>
        /// isRep defaults to true, so a caller must pass false explicitly to get the send-once
        /// behaviour.
        /// </summary>
        public void UpLoadData(string eventId, bool isRep = true)
        {
            if (isRep)
            {
                Debug.Log("重复触发埋点");
                this.GetSystem<IADSystem>().OnEvent(eventId);
                return;
            }

            // The storage key is the event ID itself, so it shares one key space with every other
            // stored value; the fallback 0 means not sent yet.
            var uploaded = this.GetUtility<IStorage>().Load(eventId, 0);
            if (uploaded == 0)
            {
                Debug.Log("一次性触发埋点");
                this.GetSystem<IADSystem>().OnEvent(eventId);
                // The flag is written after OnEvent, so if that call throws nothing is stored and
                // the next call tries again.
                this.GetUtility<IStorage>().Save<int>(eventId, 1);
            }
        }

        /// <summary>
        /// Only seven info ids have an event, e.g. 401 gives "xqgame_5"; any other id, such as 301,
        /// gives an empty string.
        /// </summary>
        public string InfoId(int infoId) {
            switch (infoId){
                case 201:
                    return "xqgame_3";
                case 401:
                    return "xqgame_5";
                case 501:
                    return "xqgame_6";
                case 701:
                    return "xqgame_8";
                case 801:
                    return "xqgame_9";
                case 901:
                    return "xqgame_10";
                case 1001:
                    return "xqgame_11";
                default:
                    return "";
                }
        }

        /// <summary>
        /// Only part 1 of belong values 2 to 7 has a first-entry event; belong 1 and every other
        /// part return an empty string.
        /// </summary>
        public string FirstBelongPart(int belong, int part)
        {
            if(belong == 5 && part == 1){
                return "xqgame_22";
            }
            if(belong == 6 && part == 1){
                return "xqgame_31";
            }
            if(belong == 7 && part == 1){
                return "xqgame_40";
            }

            if(belong == 2 && part == 1){
                return "xqgame_49";
            }
            
            if(belong == 3 && part == 1){
                return "xqgame_58";
            }
            if(belong == 4 && part == 1){
                return "xqgame_67";
            }

            return "";
        }

        public string BelongPart(int belong, int part)
        {
            // Belong 1 is the only one with parts 1 to 3 here, and FirstBelongPart has no entry
            // for it.
            if(belong == 1 && part == 1){
                return "xqnew_5";
            }
            if(belong == 1 && part == 2){
                return "xqnew_6";
            }
            if(belong == 1 && part == 3){
                return "xqnew_7";
            }


            // Each of belong 2 to 7 owns nine consecutive IDs: the part 1 ID from FirstBelongPart
            // plus eight here for parts 5, 10 and so on up to 40. For example, belong 6 gives
            // "xqgame_31" for part 1 and "xqgame_35" for part 20. The blocks run in belong order
            // 5, 6, 7, 2, 3, 4, and part 1 of these belongs is not listed here.
            if(belong == 5 && part == 5){
                return "xqgame_23";
            }
            if(belong == 5 && part == 10){
                return "xqgame_24";
            }
            if(belong == 5 && part == 15){
                return "xqgame_25";
            }
            if(belong == 5 && part == 20){
                return "xqgame_26";
            }
            if(belong == 5 && part == 25){
                return "xqgame_27";
            }
            if(belong == 5 && part == 30){
                return "xqgame_28";
            }
            if(belong == 5 && part == 35){
                return "xqgame_29";
            }
            if(belong == 5 && part == 40){
                return "xqgame_30";
            }
            if(belong == 6 && part == 5){
                return "xqgame_32";
            }
            if(belong == 6 && part == 10){
                return "xqgame_33";
            }
            if(belong == 6 && part == 15){
                return "xqgame_34";
            }
            if(belong == 6 && part == 20){
                return "xqgame_35";
            }
            if(belong == 6 && part == 25){
                return "xqgame_36";
            }
            if(belong == 6 && part == 30){
                return "xqgame_37";
            }
            if(belong == 6 && part == 35){
                return "xqgame_38";
            }
            if(belong == 6 && part == 40){
                return "xqgame_39";
            }
            if(belong == 7 && part == 5){
                return "xqgame_41";
            }
            if(belong == 7 && part == 10){
                return "xqgame_42";
            }
            if(belong == 7 && part == 15){
                return "xqgame_43";
            }
            if(belong == 7 && part == 20){
                return "xqgame_44";
            }
            if(belong == 7 && part == 25){
                return "xqgame_45";
            }
            if(belong == 7 && part == 30){
                return "xqgame_46";
            }
            if(belong == 7 && part == 35){
                return "xqgame_47";
            }
            if(belong == 7 && part == 40){
                return "xqgame_48";
            }
            if(belong == 2 && part == 5){
                return "xqgame_50";
            }
            if(belong == 2 && part == 10){
                return "xqgame_51";
            }
            if(belong == 2 && part == 15){
                return "xqgame_52";
            }
            if(belong == 2 && part == 20){
                return "xqgame_53";
            }
            if(belong == 2 && part == 25){
                return "xqgame_54";
            }
            if(belong == 2 && part == 30){
                return "xqgame_55";
            }
            if(belong == 2 && part == 35){
                return "xqgame_56";
            }
            if(belong == 2 && part == 40){
                return "xqgame_57";
            }
            if(belong == 3 && part == 5){
                return "xqgame_59";
            }
            if(belong == 3 && part == 10){
                return "xqgame_60";
            }
            if(belong == 3 && part == 15){
                return "xqgame_61";
            }
            if(belong == 3 && part == 20){
                return "xqgame_62";
            }
            if(belong == 3 && part == 25){
                return "xqgame_63";
            }
            if(belong == 3 && part == 30){
                return "xqgame_64";
            }
            if(belong == 3 && part == 35){
                return "xqgame_65";
            }
            if(belong == 3 && part == 40){
                return "xqgame_66";
            }
            if(belong == 4 && part == 5){
                return "xqgame_68";
            }
            if(belong == 4 && part == 10){
                return "xqgame_69";
            }
            if(belong == 4 && part == 15){
                return "xqgame_70";
            }
            if(belong == 4 && part == 20){
                return "xqgame_71";
            }
            if(belong == 4 && part == 25){
                return "xqgame_72";
            }
            if(belong == 4 && part == 30){
                return "xqgame_73";
            }
            if(belong == 4 && part == 35){
                return "xqgame_74";
            }
            if(belong == 4 && part == 40){
                return "xqgame_75";
            }
            // Unlisted pairs, such as belong 5 part 12 or any part of belong 8, fall through to an
            // empty string.
            return "";
        }
    }
}
