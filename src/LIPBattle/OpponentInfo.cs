/*
 * Holds one opponent's ids, profile and replay data in a struct, so assignment copies every field.
 */
using UnityEngine;

namespace LIPBattle
{
    public struct OpponentInfo
    {
        public string record_id;//当前记录id
        public string replay_data;
        public string user_id;//玩家id
        public int hero_index;
        public int max_ssj_level;
        public string chall_index;//挑战id
        public string username;
        public string avatar_url;
        public int user_exp;
    }
}
