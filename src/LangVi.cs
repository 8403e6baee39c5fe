/*
 * Vietnamese text table for the language system. initLang adds one key/value pair per user-facing
 * string to the inherited words collection, and callers such as MyIAPManager read them back by key
 * through Lang.instance.getText. Some values are format strings with {0} or {1} slots that callers
 * fill with string.Format. A few also carry Unity rich-text tags or \n line breaks. Keys are the
 * contract with calling code: renaming one here without changing its callers breaks the lookup,
 * while a value can be edited freely if its placeholders stay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Adds no state of its own; its only job is to supply Vietnamese entries through initLang.
/// </summary>
public class LangVi : LangStore {
    /// <summary>
    /// Adds nothing; entries are added only when initLang is called.
    /// </summary>
    public LangVi() {
    }

    /// <summary>
    /// Adds every entry in a fixed order with no checks, so calling it a second time repeats every
    /// Add.
    /// </summary>
    public override void initLang() {
        words.Add("fight", "CHIẾN");
        words.Add("upgrade_power", "NÂNG CẤP");
        words.Add("free_coin", "FREE COIN");
        words.Add("back", "TRỞ VỀ");
        words.Add("next", "TIẾP");
        words.Add("replay", "CHƠI LẠI");
        words.Add("free_zone", "TẶNG COINS FREE");
        // These texts have no placeholder, so any reward amount has to be shown next to them by
        // the caller.
        words.Add("share_us_on_fb_to_get", "Chia sẽ Facebook để nhận");
        words.Add("like_our_fb_to_get", "Like Facebook page để nhận");
        words.Add("follow_us_on_gplus_to_get", "Theo dõi Google+ để nhận");
        words.Add("view_video_to_get", "Xem video để nhận");
        words.Add("like_us", "Game hay chứ?");
        words.Add("rate_us_5_stars", "Click đánh giá 5 sao!");
        // {0} takes the coin count, so string.Format(getText("you_got_x_coins"), 500) puts 500 in
        // that slot.
        words.Add("you_got_x_coins", "Bạn đã nhận {0} coins");
        words.Add("yes", "ĐỒNG Ý");
        words.Add("no", "KHÔNG");
        words.Add("close", "ĐÓNG");
        words.Add("ok", "OK");
        words.Add("rate", "ĐÁNH GIÁ");
        words.Add("share", "CHIA SẼ");
        words.Add("like", "THÍCH");
        words.Add("follow", "THEO DÕI");
        words.Add("watch", "XEM");
        words.Add("thanks_for_rating_us", "Cám ơn bạn đã đánh giá game!");
        words.Add("if_like_rate_5_stars", "Viết đánh giá game trên Game Store!");
        words.Add("like_us_rate", "Bạn thích game chứ! Mong bạn cho 5 sao!");
        words.Add("space_z_warrior", "CHIẾN BINH SPACE Z");
        words.Add("the_dark_hero", "CHIẾN BINH BÓNG TỐI");
        words.Add("universal_machine", "CỔ MÁY VŨ TRỤ");
        words.Add("king_of_destruction", "VUA HUỶ DIỆT");
        words.Add("skybot_x", "SKYBOT X");
        // Prefix values end with a colon and hold no placeholder, so any number must be joined to
        // them outside this table.
        words.Add("power_prefix", "N. LƯỢNG:");
        words.Add("armor_prefix", "MÁU:");
        words.Add("select", "CHỌN");
        words.Add("selected", "[ ĐÃ CHỌN ]");
        words.Add("unlock", "MỞ KHOÁ");
        // n500, n200 and plus2000 are fixed numerals, not format strings, so changing an amount
        // elsewhere leaves these texts unchanged.
        words.Add("n500", "500");
        words.Add("n200", "200");
        words.Add("buy_any_to_remove_ads", "(*) Mua bất kỳ gói coins nào sẽ bao gồm bỏ quảng cáo!");
        words.Add("invalid_receipt", "Giao dịch không hợp lệ! Bạn chưa mua thành công!");
        words.Add("unknown_error", "Có lỗi xuất hiện!");
        words.Add("api_may_disabled", "Chức năng thanh toán có thể đã bị vô hiệu hoá trong cấu hình máy!");
        words.Add("payment_declined", "Thanh toán bị từ chối");

        words.Add("mission_cleared", "NHIỆM VỤ HOÀN THÀNH!");
        words.Add("mission_fail", "NHIỆM VỤ THẤT BẠI!");
        words.Add("kill", "TIÊU DIỆT");
        words.Add("coin_bonus", "COIN THƯỞNG:");
        words.Add("coin_earning", "COIN KIẾM ĐƯỢC:");
        words.Add("total_coin", "TỔNG COIN:");
        words.Add("exp", "EXP:");

        words.Add("upgrade_gun_1_level", "NÂNG CẤP SÚNG");
        words.Add("instant_restore_power", "PHỤC HỒI NĂNG LƯỢNG");
        words.Add("instant_restore_health", "PHỤC HỒI MÁU");
        words.Add("skip", "BỎ QUA");
        words.Add("warning", "CẢNH BÁO!!!");
        words.Add("paused", "TẠM DỪNG");
        words.Add("continue", "TIẾP TỤC");
        words.Add("play", "CHƠI");
        words.Add("robot_warrior", "CHIẾN BINH THÉP...");
        words.Add("time_to_upgrade", "Đã đến lúc cần nâng cấp vũ khí...");
        words.Add("free_for_now", "Tất cả đều hoàn toàn miễn phí...");
        words.Add("fight_now", "CHIẾN THÔI...");
        words.Add("select_the_battle", "CHỌN TRẬN CHIẾN...");
        words.Add("weapon_is_unlimited", "Sức mạnh là không giới hạn");
        words.Add("it_is_time_to_save_the_world", "Đã đến lúc giải cứu thế giới");
        words.Add("never_give_up", "Chiến đấu không bao giờ bỏ cuộc!");
        words.Add("equip", "TRANG BỊ");
        words.Add("ready", "SẴN SÀNG");
        words.Add("more_come_soon", "ĐANG HỖ TRỢ THÊM");
        words.Add("plus2000", "+ 2000");
        words.Add("free_2000_rate_to_get", "Bạn có 2000 coins quà tặng. Đánh giá game để nhận thưởng!");
        words.Add("VS", "VS");
        words.Add("you_got_2000_coins_thanks", "Bạn đã nhận 2000 coins. Cám ơn rất nhiều!");

        words.Add("upgrade_transform", "NÂNG CẤP TRANSFORM");
        // max_ssj_level embeds its number through {0}, while ssj_level is the same word as a bare
        // prefix; one goes through string.Format and the other does not.
        words.Add("max_ssj_level", "Cấp: {0}");
        words.Add("max_hp", "HP:");
        words.Add("max_power", "Power:");
        words.Add("ssj_level", "Cấp:");
        words.Add("skills", "KỸ NĂNG");
        words.Add("shop", "SHOP");
        words.Add("limited_offer", "(*) Khuyến Mãi");
        words.Add("remove_ads", "Bỏ Quảng Cáo");
        words.Add("home", "TRANG CHỦ");
        // restart, retry and replay hold identical text yet are distinct keys, so each one a
        // caller uses must stay present.
        words.Add("restart", "CHƠI LẠI");
        words.Add("resume", "TIẾP TỤC");
        words.Add("kills", "TIÊU DIỆT:");
        words.Add("retry", "CHƠI LẠI");
        words.Add("coins_dash", "COINS:");
        words.Add("level_cleared", "CHIẾN THẮNG!");
        words.Add("you_die", "THẤT BẠI!");
        // Takes one argument: string.Format with 250 gives "+250 coins".
        words.Add("add_x_coins", "+{0} coins");
        words.Add("share_to_continue", "Chia sẽ game lên Facebook để hồi phục ngay!");
        words.Add("rate_to_continue", "Đánh giá game để hồi phục HP và năng lượng!");
        words.Add("like_to_continue", "Like facebook page để hồi phục HP và năng lượng!");
        words.Add("share_google_to_continue", "Chia sẽ Google+ để hồi phục HP và năng lượng!");
        words.Add("join_group_to_continue", "Tham gia Facebook Group để hồi phục HP và năng lượng!");
        words.Add("join", "Tham gia");
        words.Add("join_google_group_to_continue", "Tham gia Google+ Group để hồi phục HP và năng lượng!");

        // Needs two arguments, {0} for the EU amount and {1} for the gem amount; string.Format
        // with only one argument throws FormatException. The <b> and <color=green> tags render
        // only in a Text component with rich text enabled, and \n splits the message into two
        // lines.
        words.Add("neee_more_x0_eu_to_upgrade_with_x1_gems", "Bạn cần <b><color=green>{0} EU</color></b> để nâng cấp!\nBạn có muốn dùng <color=green>{1} gems</color> để mua không?");
        words.Add("restore_stamina", "Cần thêm thể lực?");
        words.Add("welcome_to_shop", "(*) Chào mừng bạn đến shop!");
        // MyIAPManager formats these three after a purchase. The coin and gem texts take one
        // amount each, and great_you_got_x_gems_and_y_coins takes gems as {0} and coins as {1},
        // for example 10000 and 2000000 for the universal pack.
        words.Add("cool_you_got_x_coins", "Tuyệt vời! Bạn đã nhận được {0} coins!");
        words.Add("cool_you_got_x_gems", "Tuyệt vời! Bạn đã nhận được {0} gems!");
        words.Add("great_you_got_x_gems_and_y_coins", "Quá ngầu! Bạn có {0} gems + {1} coins!");
        words.Add("auto_select_material", "Tự Chọn Đá!");
        words.Add("combine_rocks", "[Luyện Đá]");
        words.Add("upgrade_to_increase_all_heroes_hp", "Nâng cấp để tăng máu(HP).");
        words.Add("upgrade_to_increase_hand_attack", "Nâng cấp để tăng sát thương cho tấn công bằng súng.");
        words.Add("upgrade_to_increase_max_power", "Nâng cấp để tăng mức Max Power.");
        words.Add("upgrade_to_increase_power_recharge", "Nâng cấp để tăng tốc độ phục hồi năng lượng(Power).");
        words.Add("upgrade_to_increase_skill_attack_damage", "Nâng cấp để tăng sát thương của chiêu đánh.");
        words.Add("hp_prefix", "HP:");
        words.Add("attack_prefix", "Sát thương:");
        words.Add("power_recharge_prefix", "Tốc độ phục hồi:");
        words.Add("damage_prefix", "Sát thương:");
        words.Add("magic_book", "Sách Phép Thuật");
        words.Add("hand_magic", "Ngoại Lực");
        words.Add("power_magic", "Nội Lực");
        words.Add("power_recharge", "Phục Hồi");
        // The doubled \n leaves an empty line between two paragraphs, so the label showing it must
        // allow several lines.
        words.Add("combine_rocks_intro", "Ghép 3 đá cùng mức năng lượng để được đá cao hơn.\n\nĐá năng lượng lớn nhất không thể ghép thêm.");
        words.Add("prepare_to_fight", "CHUẨN BỊ CHIẾN...");
        words.Add("instruction", "HƯỚNG DẪN");
        // The \" escapes put literal quote marks around Dragon Rock in the displayed text.
        words.Add("eu_instruction_detail", "Bạn cần EU để nâng cấp siêu Xayda. \nMỗi \"Dragon Rock\" cung cấp năng lượng EU khác nhau. Chi tiết theo bảng bên dưới.");
        // {0} in these unlock and stage texts takes a stage number; string.Format with 5 puts 5 in
        // that slot.
        words.Add("need_complete_stage_x_to_unlock", "Cần hoàn thành màn {0} để mở khoá.");
        words.Add("need_complete_stage_x_in_campaign_to_unlock", "Cần hoàn thành màn {0} ở mục ĐÁNH MAPS để mở khoá.");
        words.Add("stage_x", "Màn #{0}");
        words.Add("upgrade", "NÂNG CẤP");
        words.Add("kill_all_bosses", "Tiêu diệt tất cả boss.");
        words.Add("survival_x_second_to_win", "Sống sót {0} giây.");
        words.Add("kill_x_enemies_to_win", "Tiêu diệt {0} đối thủ.");
        words.Add("mission_upper_dot", "NHIỆM VỤ:");
        words.Add("hornor_upper", "VINH DANH");
        words.Add("campaign_upper", "ĐÁNH MAPS");
        words.Add("quest_upper", "NHIỆM VỤ");
        words.Add("arena_upper", "ĐẤU TRƯỜNG");
        words.Add("battle_upper", "ĐẤU PvP");
        // Contains <b> tags like the EU prompt, so it appears bold only where rich text is on.
        words.Add("connect_facebook", "Kết nối <b>Facebook</b>");
        words.Add("play_as_guest", "Chơi ẩn danh");
        words.Add("tap_anywhere_to_start", "CHẠM ĐỂ VÀO GAME...");
        words.Add("loading_dot", "Đang tải...");

    }
}
