/*
 * Builds one table, shared by the whole process, that maps relative content paths to fixed
 * 32-character hexadecimal strings. The paths cover three folders: scripts, objects and scenes.
 * The instance constructor writes every entry. A private static instance, created while the type
 * initializes, makes sure that constructor has run before any code can read the public static
 * dictionary. The dictionary is the only state here. Nothing in this class reads files, computes
 * values or compares them, so any check against these strings belongs to callers that look entries
 * up by path.
 */
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The class declares no static constructor, so the runtime may run its static field
    /// initializers at any point before the first access to a static field. Reading
    /// GameProtection.s_hashes from anywhere therefore triggers those initializers first, including
    /// the one that creates dataNodeProtect. That one in turn runs the constructor below. Callers
    /// never need to construct the class themselves to get a filled table.
    /// </summary>
    class GameProtection
    {
        /// <summary>
        /// The field is public, static and mutable, so any code can add, remove or replace entries,
        /// and all readers see the change. It uses the default key comparer, which is ordinal and
        /// case-sensitive. "Content\\Scripts\\blank.script" or "content/scripts/blank.script" would
        /// therefore miss the entry written below. A missing key read through the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false. This declaration must stay above
        /// dataNodeProtect, because static initializers run in textual order and the constructor
        /// writes into this dictionary.
        /// </summary>
        public static Dictionary<string, string> s_hashes = new Dictionary<string, string>();
        /// <summary>
        /// This instance is never read in this class; creating it is what matters, because its
        /// constructor fills s_hashes during type initialization. Static field initializers run top
        /// to bottom. If this line were moved above s_hashes, the constructor would run while
        /// s_hashes was still null. The first assignment would then throw NullReferenceException
        /// inside the type initializer. That would surface as TypeInitializationException, and
        /// every later access to the class's statics would throw the same exception.
        /// </summary>
        static GameProtection dataNodeProtect = new GameProtection();

        /// <summary>
        /// The class has no instance fields, so each construction only writes into the shared
        /// static dictionary. Every line uses indexer assignment rather than Add, so building a
        /// second instance does not throw on keys that already exist. It overwrites each listed key
        /// with the same literal, leaving the count unchanged. Entries other code added under
        /// unlisted keys survive a second construction. Listed entries that other code changed are
        /// reset to the values written here.
        /// </summary>
        public GameProtection()
        {
            // In a regular C# string literal, "\\" is one backslash, so this key is the text
            // content\scripts\asylum_beam_activate1.script with Windows-style separators. Keys are
            // relative and lowercase, with no leading separator. A caller must reduce a path to
            // exactly this form before looking it up. An absolute path, forward slashes or
            // different letter case will not match. Entries in each folder group are listed
            // alphabetically, but a Dictionary is hashed, so listing order does not affect
            // lookups, and enumeration order is not guaranteed to follow it.
            s_hashes["content\\scripts\\asylum_beam_activate1.script"] = "8feea4738ce9fd275a459ecd6a1b36d8";
            s_hashes["content\\scripts\\asylum_beam_activate2.script"] = "0fb7ff731af43af01517766dd3063497";
            s_hashes["content\\scripts\\asylum_beam_activate3.script"] = "8d5ce53e4c218317695620d7055caa36";
            s_hashes["content\\scripts\\asylum_beam_activate4.script"] = "c32c68d832a86f2120b19d9854be4d6c";
            s_hashes["content\\scripts\\asylum_beam_deactivate1.script"] = "941ee62acfa537fb409111c649e86542";
            s_hashes["content\\scripts\\asylum_beam_deactivate2.script"] = "55db4405e07bf1fe9d01ace25c7f500b";
            s_hashes["content\\scripts\\asylum_beam_deactivate3.script"] = "e91cf245b6a2accefced9057debd381f";
            s_hashes["content\\scripts\\asylum_beam_deactivate4.script"] = "90f89868db431464fa3998daa3e91cd1";
            s_hashes["content\\scripts\\asylum_beam_detection1.script"] = "60888872ee80af1fe4024ec1335e12a5";
            s_hashes["content\\scripts\\asylum_beam_detection2.script"] = "6f5ad1d91100d4cc38d7d87a468fa291";
            s_hashes["content\\scripts\\asylum_beam_detection3.script"] = "f5cfbdfacef8ff0bd13d844f55ebe45b";
            s_hashes["content\\scripts\\asylum_beam_detection4.script"] = "035cf1de103749aaccfc9a239d028999";
            s_hashes["content\\scripts\\asylum_beam_detection_final.script"] = "76b204164069d6a5476ed8c335ab90c1";
            s_hashes["content\\scripts\\asylum_bot_chat.script"] = "4606448931a221216f953f145e1b0bf7";
            s_hashes["content\\scripts\\asylum_cell_opened.script"] = "a3155d717a673c0ebd1875f5b6e1b601";
            s_hashes["content\\scripts\\asylum_complete.script"] = "68d0b910539a3114ae825be9191026db";
            s_hashes["content\\scripts\\asylum_cutscene_eof.script"] = "04c36b84716757e9ad36237b908f8d86";
            s_hashes["content\\scripts\\asylum_disguise_auth.script"] = "f16bf72f95dfb75a5105a8a8ab0b10d9";
            s_hashes["content\\scripts\\asylum_dodgyguy_chat.script"] = "b8aa46cbd046835d8d2f87c686bd49bd";
            s_hashes["content\\scripts\\asylum_dontleave1.script"] = "b1f4028cbcfdc2857f2ee605cf4ff270";
            s_hashes["content\\scripts\\asylum_dontleave2.script"] = "51af0e424b61bc8d2c4219d35358a6d5";
            s_hashes["content\\scripts\\asylum_examine_laundry.script"] = "49d4ffeb993df94c7048ee9292b736f0";
            s_hashes["content\\scripts\\asylum_examine_socket.script"] = "586eaa44425acca8525fa860cde58b92";
            s_hashes["content\\scripts\\asylum_firealarm_activate.script"] = "a0cb8854637962dfdaaba6cf19a16982";
            s_hashes["content\\scripts\\asylum_firealarm_fixed.script"] = "21cf11a1a0c9ab3c275acdb169cb18d9";
            s_hashes["content\\scripts\\asylum_found_molly.script"] = "34ce0e39298aade04d6aa01a95746947";
            // The '@' inside this regular string literal is an ordinary character, not a
            // verbatim-string prefix. The key matches only a path that keeps the '@' exactly as
            // written, between "guard" and "gate". The same applies to the lighthouse entry that
            // follows.
            s_hashes["content\\scripts\\asylum_guard@gate_chat.script"] = "6f0754330e9a92a8fb18a4b37b97444d";
            s_hashes["content\\scripts\\asylum_guard@lighthouse_chat.script"] = "cccd19ecf49bbaffc68a834a9023c8aa";
            s_hashes["content\\scripts\\asylum_intercom_chat.script"] = "3e1a525b65104ea68622f9bdbcf9ed51";
            s_hashes["content\\scripts\\asylum_janitor_chat.script"] = "0dc46bac8ede1ee45057e0bd3ab73516";
            s_hashes["content\\scripts\\asylum_janitor_chat2.script"] = "01ca20ddb19a5d2a370a80f50dacf444";
            s_hashes["content\\scripts\\asylum_janitor_uniform.script"] = "4ca8a841351b6d95ffb019f00eff90a6";
            s_hashes["content\\scripts\\asylum_mix_colours.script"] = "fbeda6d0adb1cdd82fae0379d7a622f3";
            s_hashes["content\\scripts\\asylum_molly_chat.script"] = "4d0069d8914de20125a337b378dd2971";
            s_hashes["content\\scripts\\asylum_molly_uniform.script"] = "900a02fb498ffc712e40cde534cf5780";
            s_hashes["content\\scripts\\asylum_music_change.script"] = "7e26a8470a44cf187761c9ee47ad4061";
            s_hashes["content\\scripts\\asylum_nurse_buzzer.script"] = "bcfdd32b4b6d0e258591e4140821be17";
            s_hashes["content\\scripts\\asylum_nurse_chat.script"] = "a4dbcbef7663457a89afee2a5ad3d50d";
            s_hashes["content\\scripts\\asylum_nurse_trapdoor.script"] = "0954b94731c8abb35adf64f2b9d3138d";
            s_hashes["content\\scripts\\asylum_nurse_uniform.script"] = "731951b45b1104fdc1674c4c2a958e5c";
            s_hashes["content\\scripts\\asylum_reset_power.script"] = "691900af283139795247de51f0b19cab";
            s_hashes["content\\scripts\\asylum_spare_valve.script"] = "820a37a1f7f9bdb049e28c24f081ae3d";
            s_hashes["content\\scripts\\asylum_spawn_valve2.script"] = "2ea332ff5fa291597c1f14e1e21918e5";
            s_hashes["content\\scripts\\asylum_spotted1.script"] = "57ab604433adca6d9480a1f847bfd8f0";
            s_hashes["content\\scripts\\asylum_spotted2.script"] = "11b7eb82879893fcace04474229679f2";
            s_hashes["content\\scripts\\asylum_sprinklera.script"] = "ea28152cf1639c52ca92a7b1c55fb957";
            s_hashes["content\\scripts\\asylum_sprinkler_blue.script"] = "1e89732e4e8d89eab9b5cc50f92d6e30";
            s_hashes["content\\scripts\\asylum_sprinkler_green.script"] = "b6bbfce1d2a20b28d8ec8e58ef3370fc";
            s_hashes["content\\scripts\\asylum_sprinkler_magenta.script"] = "fac0942e6a88895c2b87efcb76ad7c8a";
            s_hashes["content\\scripts\\asylum_sprinkler_orange.script"] = "e289dfd00a98d7a3c9aa246af8bc0550";
            s_hashes["content\\scripts\\asylum_sprinkler_red.script"] = "f23e0dfe4e5304dd9de345f776076f13";
            s_hashes["content\\scripts\\asylum_sprinkler_yellow.script"] = "97e64f3381dcb22d388ec192afef2827";
            s_hashes["content\\scripts\\asylum_startup.script"] = "dcb0c55b7d83be4336897cc4bcbf15ac";
            s_hashes["content\\scripts\\asylum_uniform_pickup.script"] = "79593a59416ccc06a527ab562be237c7";
            s_hashes["content\\scripts\\asylum_use_fuseboxa.script"] = "863fe0ec4481884612540e3557a35425";
            s_hashes["content\\scripts\\asylum_use_fuseboxb.script"] = "8fac643c6330db68978d349b50685ca9";
            s_hashes["content\\scripts\\asylum_use_fuseboxc.script"] = "2deb16f93f6e2be93ec8a264f971088a";
            s_hashes["content\\scripts\\asylum_use_power1.script"] = "bacd2e345aabe028e6661a90fb2b00a3";
            s_hashes["content\\scripts\\asylum_use_power2.script"] = "d569619e44f39aee9ab6bdf416ae1884";
            s_hashes["content\\scripts\\asylum_use_power3.script"] = "4dee525757182d40e8dcc574d94f08cb";
            s_hashes["content\\scripts\\asylum_use_power4.script"] = "9fad46976de28790c7a909bf23f121a3";
            s_hashes["content\\scripts\\asylum_use_power5.script"] = "48ceb368a7f5d7e1223e7cc0733879d1";
            s_hashes["content\\scripts\\asylum_use_socket.script"] = "2947907278c4e02efd66325552b7f028";
            s_hashes["content\\scripts\\asylum_use_valve1.script"] = "67849fe562d4e25039881c02da7ba82f";
            s_hashes["content\\scripts\\asylum_use_valve2.script"] = "f68f08fa02313b8accfb53903a09e182";
            s_hashes["content\\scripts\\asylum_use_valvea.script"] = "6f0754330e9a92a8fb18a4b37b97444d";
            // Script keys continue past the asylum group in plain alphabetical order by file name.
            // The prefix before the first underscore groups related files by name only. The
            // dictionary treats each full path as an independent key, with no notion of folders or
            // prefixes. A lookup by a partial name or prefix finds nothing. Callers must supply
            // the complete relative path, including the ".script" extension.
            s_hashes["content\\scripts\\blank.script"] = "f9f4c63bc28ef4170404e6b04ef58a87";
            s_hashes["content\\scripts\\canyon_cavern.script"] = "5a8b2390262c3400c2151ebf10189cf7";
            s_hashes["content\\scripts\\canyon_dodgyguy.script"] = "b0c2cb5a38434505052bcdbb33395eb2";
            s_hashes["content\\scripts\\canyon_enter_coal.script"] = "97b87671f430927023cc9d863e97dc1e";
            s_hashes["content\\scripts\\canyon_enter_studio2.script"] = "32705e4b9264ea520fea8b0c1f594ad1";
            s_hashes["content\\scripts\\canyon_epic_song.script"] = "2643ea4b9a94929b1d7ced0303e57ebe";
            s_hashes["content\\scripts\\canyon_gum_machine.script"] = "a27fa844fe6c5c83aec9ecf3468fa589";
            s_hashes["content\\scripts\\canyon_leave_backstage.script"] = "a9f92a361e55d3d458f5ec44d7117438";
            s_hashes["content\\scripts\\canyon_quizhost_talk.script"] = "25109cbfe9eeb44f7394ee9a57f718d9";
            s_hashes["content\\scripts\\canyon_quizjock_talk.script"] = "f97b166c993549fb13414e07e083dfc5";
            s_hashes["content\\scripts\\canyon_quiznerd_talk.script"] = "d2f294933639f5e2ff0570a2f5d0ca73";
            s_hashes["content\\scripts\\canyon_rig_wheel.script"] = "0ea0f3481921bb3a0c84b75abe65efa8";
            s_hashes["content\\scripts\\canyon_rot_done.script"] = "843a8a3a93857c46aef6de8b0d6a2cb6";
            s_hashes["content\\scripts\\canyon_search_podium.script"] = "061ddb4e5eb547ff445b6c3f41a7bdc5";
            s_hashes["content\\scripts\\canyon_startup.script"] = "ea1c45a87ca5f6fa427f219c8e551e78";
            s_hashes["content\\scripts\\canyon_threeway_fire.script"] = "ff23a98ac8c528b2ba9b9628fe6ee93c";
            s_hashes["content\\scripts\\canyon_tv_begin.script"] = "84dbbf2cd87c43efe73b37301d9bde2c";
            s_hashes["content\\scripts\\canyon_tv_end.script"] = "d59864636226a39674e45722236439a0";
            s_hashes["content\\scripts\\canyon_tv_progress1.script"] = "b8da9ad867bb2ce566e67cf7cb1caea8";
            s_hashes["content\\scripts\\canyon_uncavern.script"] = "490ddc2e76172bc5cffc46aadf37f58a";
            s_hashes["content\\scripts\\canyon_use_vending.script"] = "6e564c550d1ecfa87787d6506cefcfb9";
            s_hashes["content\\scripts\\complete_bridge.script"] = "3f6a69dd99e8d2ebb8643e52219adfe7";
            s_hashes["content\\scripts\\crashsite_start.script"] = "ce3beb73018b8e39966c0387d73edd07";
            s_hashes["content\\scripts\\enter_quiz_zone.script"] = "73bd9c7683ae711855b27a4c2d7685ac";
            s_hashes["content\\scripts\\enter_sewer.script"] = "2c0cfa6bee58ced917fc5a3c2dd64d6b";
            s_hashes["content\\scripts\\intro_auth_banter.script"] = "834626ede1b470e31b5a8e9e562231ef";
            s_hashes["content\\scripts\\intro_dodgyguy.script"] = "b176cba280180b2c41e5d7e9b7028ec3";
            s_hashes["content\\scripts\\intro_end_game.script"] = "3a18be4a2d899e1ea19addf1ed030bc5";
            s_hashes["content\\scripts\\intro_jump_complete.script"] = "ca40c9a57f400d07bb77d7f642736e2f";
            s_hashes["content\\scripts\\intro_leave.script"] = "13077f416935d961b8703f9b1bc66d1e";
            s_hashes["content\\scripts\\intro_move_complete.script"] = "6f8ae90879388bf8a185c52126bf4285";
            s_hashes["content\\scripts\\intro_script_startup.script"] = "e33906a2953a16542aa0b9d1522a5b15";
            s_hashes["content\\scripts\\mainhub_bin_search.script"] = "2fcd3c0a5d78b4fcf4d73c8aa928cba9";
            s_hashes["content\\scripts\\mainhub_blockade.script"] = "fb6868999f46a030c312446cd9d7614e";
            s_hashes["content\\scripts\\mainhub_buy_tacoman.script"] = "9251ca1afcf070b992c1f22ce8e90ff9";
            s_hashes["content\\scripts\\mainhub_dontleave.script"] = "879ada7408e3d67eb197c293daa3f62e";
            s_hashes["content\\scripts\\mainhub_door_locked.script"] = "ef542521689f936478a9ae83e15c2654";
            s_hashes["content\\scripts\\mainhub_door_unlock.script"] = "241da68c7ea4d3024c2bd12a1072a486";
            s_hashes["content\\scripts\\mainhub_fallback_simon.script"] = "9b0bdad4679dc218ef0628b0c7a1a422";
            s_hashes["content\\scripts\\mainhub_found_key.script"] = "c25de489cd45fe16c575d7e05d3bd968";
            s_hashes["content\\scripts\\mainhub_last_dodgyguy.script"] = "a193d147d0182cd58a7921c6e0d510ac";
            s_hashes["content\\scripts\\mainhub_molly_chat.script"] = "9d245e3ba71d3c8f86d3945879f0686b";
            s_hashes["content\\scripts\\mainhub_molly_coal.script"] = "dd322ffb2f8f3552a211490ea95a5a66";
            s_hashes["content\\scripts\\mainhub_roxxor2_insectnerd.script"] = "6b4aa72270e93e9453ac331aa48310d1";
            s_hashes["content\\scripts\\mainhub_startup.script"] = "37e187d7997ad0de6b449d2ba71cf293";
            s_hashes["content\\scripts\\mainhub_taco_focus.script"] = "715350b1edccc0073975738feaff550e";
            s_hashes["content\\scripts\\mainhub_taco_insectnerd.script"] = "ae39e3bdbec77c1bbe6b3c1f6b2711e3";
            s_hashes["content\\scripts\\mainhub_taco_unfocus.script"] = "aa1db88677af73aaab22bd6aacface10";
            s_hashes["content\\scripts\\mainhub_talk_insectnerd.script"] = "39d75c413f435b5c06a4805028ce4e41";
            s_hashes["content\\scripts\\mainhub_talk_simon.script"] = "16f20b7568d7aa344ec5d2db956a3cb5";
            s_hashes["content\\scripts\\mainhub_talk_tacoman.script"] = "cd945708bc106233360e2b1ae4b46052";
            s_hashes["content\\scripts\\mainhub_talk_zman.script"] = "2ebfb481028228142b1369051b7d62d8";
            s_hashes["content\\scripts\\mainhub_torch_light.script"] = "f7d9b63ed23698df056a50cbd195d520";
            s_hashes["content\\scripts\\mainhub_use_lift_0.script"] = "a431dd54869186dbf7138f19e8bc1566";
            s_hashes["content\\scripts\\mainhub_use_lift_1.script"] = "ec4c4334995b985e9c3205fdca500ced";
            s_hashes["content\\scripts\\mainhub_use_minecart.script"] = "c3331398c75a73597c53459dddd8d347";
            s_hashes["content\\scripts\\mainhub_zman_1.script"] = "2130589caefc3d20fe7a7a5237dee032";
            s_hashes["content\\scripts\\minecart_door1.script"] = "c9519eb62b63880b1ec86735b10d7272";
            s_hashes["content\\scripts\\minecart_exit.script"] = "409893ed677c41de7e50fabd93c2794f";
            s_hashes["content\\scripts\\minecart_lever1.script"] = "b522ad00aa969379a2c5685f655fb851";
            s_hashes["content\\scripts\\minecart_lever2.script"] = "018fc9c0f20bd0be6fb1db927deb30ba";
            s_hashes["content\\scripts\\minecart_startup.script"] = "69bd81d39c09e41c215749bdeafa875c";
            s_hashes["content\\scripts\\misc_px_badidea.script"] = "9516d6f991e453f2848068b67e29fd4e";
            s_hashes["content\\scripts\\misc_px_describer.script"] = "6091f3c8b342816d6f72ddd2145e828d";
            s_hashes["content\\scripts\\misc_px_uninterested.script"] = "fd6687475412e8c52bc27544bc17c223";
            s_hashes["content\\scripts\\misc_px_uninterested_f.script"] = "a7251e973039d0ec0e8ffc959e8f31fc";
            // These three keys sit in the same scripts folder as the others and follow the same
            // exact-match rules. Removing or renaming one of these assignments makes a lookup for
            // that path throw through the indexer, or return false through TryGetValue, in any
            // caller.
            s_hashes["content\\scripts\\show_autosave.script"] = "c0578165daa1eddd9f864b9dcd16e8d9";
            s_hashes["content\\scripts\\show_excr.script"] = "f4978c0777e852cd14602d144198d069";
            s_hashes["content\\scripts\\show_guitar.script"] = "c80c0931a2b904693a949c50c1e01c90";
            s_hashes["content\\scripts\\skyfortress_1_c.script"] = "69e0b04b15426ca95e785fc1962dcbe2";
            s_hashes["content\\scripts\\skyfortress_2_c.script"] = "41a3393ac1dd0857cd84d23378568246";
            s_hashes["content\\scripts\\skyfortress_3_c.script"] = "d36b03a8ab5dbcb2548b058c78506496";
            s_hashes["content\\scripts\\skyfortress_4_c.script"] = "daaa02a35177ee14700916abb0f3c1c8";
            s_hashes["content\\scripts\\skyfortress_5_c.script"] = "0a9d6181e4c3bb5ffe738b8eeb2e902d";
            s_hashes["content\\scripts\\skyfortress_beam_hit.script"] = "2fec7d57eec80d04cf7f7cb009730545";
            s_hashes["content\\scripts\\skyfortress_boss_start.script"] = "725a5cc868428e126d5e99938a4240d7";
            s_hashes["content\\scripts\\skyfortress_ca_1_enter.script"] = "82f348a85f715640d83912fc877cc697";
            s_hashes["content\\scripts\\skyfortress_ca_1_exit.script"] = "56902358bb196a424e723cf8ee01e27a";
            s_hashes["content\\scripts\\skyfortress_dodgyguy.script"] = "cb53d9113db66b4474d0211fb424805a";
            s_hashes["content\\scripts\\skyfortress_final_jump.script"] = "9f614c1ddc39674c600be580e874ffde";
            s_hashes["content\\scripts\\skyfortress_final_lever.script"] = "ecd563c3563e737460dc48b6c16dd2e5";
            s_hashes["content\\scripts\\skyfortress_hover_begin.script"] = "96ecf526093f193b7494649cf4ee5b4d";
            s_hashes["content\\scripts\\skyfortress_laserquest2_e.script"] = "d98429f2ff2b4842874a906401cca142";
            s_hashes["content\\scripts\\skyfortress_laserquest2_x.script"] = "68e29d1b0b0f0bed27f7599f5e2ca9e9";
            s_hashes["content\\scripts\\skyfortress_laserquest_e.script"] = "c3c24263de4f133b8b36dad713a305d5";
            s_hashes["content\\scripts\\skyfortress_laserquest_x.script"] = "08d934ba4859d1f45d2182f41a08715d";
            s_hashes["content\\scripts\\skyfortress_lever_door_s.script"] = "a37905eab4e3cd7738514811b56c6925";
            s_hashes["content\\scripts\\skyfortress_sprinkler_on.script"] = "d0369498a39738a8821285c6ef7a9b81";
            s_hashes["content\\scripts\\skyfortress_startup.script"] = "1361dbb711a5a6cec6bc78cbe5d40deb";
            s_hashes["content\\scripts\\spot_bridge.script"] = "1f9d36d24fd1a68f05f86dfd12f5383f";
            s_hashes["content\\scripts\\test_script.script"] = "9cd319a1484c7882526a519b75ecc1b7";
            s_hashes["content\\scripts\\town_objective.script"] = "ca7593cde32260025f61a97dbf9b5ef2";
            // This is the last assignment under content\scripts; the object entries begin on the
            // next line. Any new script added to the content folder needs a line in this group
            // with its exact lowercase relative key. A file with no entry is simply absent from
            // the dictionary. Nothing here scans the folder to add missing files.
            s_hashes["content\\scripts\\use_superheater.script"] = "89690ecf2bcc4d84a1b6aa98bdedf4ad";
            // Object entries use the content\objects folder and the ".object" extension. They
            // follow the same rules as the scripts: exact case, backslash separators and
            // overwrite-on-assign. Because scripts and objects share one dictionary, the folder
            // and extension are what keep two files with the same base name under different
            // folders as separate keys.
            s_hashes["content\\objects\\object_ambientsound.object"] = "e5c8a8667aeb2d3f7d27818885bb58b9";
            s_hashes["content\\objects\\object_angrythought.object"] = "1f3f638f96394579fcee08a34034ca5a";
            s_hashes["content\\objects\\object_answera.object"] = "1cf6836c821e14e5cae5c3513ce02fb3";
            s_hashes["content\\objects\\object_answerb.object"] = "beb7c350c733a53879167bc8f5036f68";
            s_hashes["content\\objects\\object_answerc.object"] = "5c7fa51105951b72c51f69ee8a9b3641";
            s_hashes["content\\objects\\object_areascript.object"] = "9dd965d47093ecdcc911591e837b5dea";
            s_hashes["content\\objects\\object_authority.object"] = "6f3d6e6c7961984aed158245c6264db1";
            s_hashes["content\\objects\\object_beam.object"] = "1d7bddcac54455e2583b4e52ca7b1ab9";
            s_hashes["content\\objects\\object_bed.object"] = "23010fac9d89ff17c8a8d0cc0853fba5";
            s_hashes["content\\objects\\object_bg.object"] = "351781c6c509fca7c9a616d25cb5e9fa";
            s_hashes["content\\objects\\object_bganim.object"] = "7b77c31c3f5d1435c67749f50b0d6f7c";
            s_hashes["content\\objects\\object_block.object"] = "95001d83e78c0c77c2044b834cbf11c3";
            s_hashes["content\\objects\\object_block_invisible.object"] = "bc5b5a57f450227e90091a4054f4705b";
            s_hashes["content\\objects\\object_bobtaco.object"] = "8f62dd674f658fee0a4a95b454915c80";
            s_hashes["content\\objects\\object_bridge.object"] = "79f0c0e181ac66fef52746b0d486c6c6";
            s_hashes["content\\objects\\object_can_coala.object"] = "2e9f41c31e72d975fdf53c6a589da02d";
            s_hashes["content\\objects\\object_cctv.object"] = "e4d3beb61a5a7dc3b7ccbda869d2dfdf";
            s_hashes["content\\objects\\object_circle_green.object"] = "06218a14389c5f847b781d0d5c99b0ec";
            s_hashes["content\\objects\\object_circle_red.object"] = "df3145012aa86f5e7ecf3dd7ed9de5df";
            s_hashes["content\\objects\\object_circle_yellow.object"] = "936709d3b2452310d5e3bca59392cbe6";
            s_hashes["content\\objects\\object_corner_rotate.object"] = "76e7d771f42a4985c80a22fc053c46fd";
            s_hashes["content\\objects\\object_craig.object"] = "1af0f45fc785df30426dcc4a987ba3e3";
            s_hashes["content\\objects\\object_decal.object"] = "2b7709706d46cfa562eacf3873487845";
            s_hashes["content\\objects\\object_dodgybloke.object"] = "e6376fe11be5f8270def45aae8e9b170";
            s_hashes["content\\objects\\object_drummer.object"] = "da1e9b275109be421033bf5db1822721";
            s_hashes["content\\objects\\object_dudesimon.object"] = "99a2657a2c8e4b4823f9eed7a1f3b9b7";
            s_hashes["content\\objects\\object_egvlogo.object"] = "8a4119131790229367622a370b981657";
            s_hashes["content\\objects\\object_electrifyeffect.object"] = "0df8f86f32df4d1a60c47d342a29721c";
            s_hashes["content\\objects\\object_excruciating.object"] = "eecd841f22c187f1138c4864afbf135a";
            s_hashes["content\\objects\\object_fence.object"] = "652ddbbe709c83bc79ea4d0fbb3e1ac9";
            s_hashes["content\\objects\\object_fencesparker.object"] = "64ce00d653046601c998872dc8513682";
            s_hashes["content\\objects\\object_finalboss.object"] = "4784d29940472424bd853ff8ca6a2e67";
            s_hashes["content\\objects\\object_fire.object"] = "d6768640beab892f1dbebbbd81c8cbf3";
            s_hashes["content\\objects\\object_fireball.object"] = "831a47792caabdf2de566af359bb3939";
            s_hashes["content\\objects\\object_firedetector.object"] = "a3d5651688b9b9fbe01601d5c5a91dc7";
            s_hashes["content\\objects\\object_fire_el.object"] = "04f2e2a3ddeb40bd1e4af69e4bbf26fb";
            s_hashes["content\\objects\\object_flamethrower.object"] = "e548d87a2840e9ef774680c8d530e134";
            s_hashes["content\\objects\\object_flash.object"] = "f18188a9e2b1f5fed705cc268b3fdb10";
            s_hashes["content\\objects\\object_floatstarpx.object"] = "0fdba5d30e2fd4b92500b402da7f0eeb";
            s_hashes["content\\objects\\object_floatstarpxo.object"] = "0d368c6cc2fbe2a8318a2c91691e00d1";
            s_hashes["content\\objects\\object_floatstarpx_auth.object"] = "3f874c45433dffd397df1432118c3ab2";
            s_hashes["content\\objects\\object_fpx_describer.object"] = "b2cfe1779fc04ffcf5441c7f973fccc9";
            s_hashes["content\\objects\\object_fusebox.object"] = "3afcb9f0df5347b7467ee931da8843d5";
            s_hashes["content\\objects\\object_fusebox_mask.object"] = "5583b8531f25a876ce58a5f254ad4fd8";
            s_hashes["content\\objects\\object_gauge.object"] = "b1e30b5b1e9a625f3615e2de40e4bba5";
            s_hashes["content\\objects\\object_guitar_s.object"] = "6f51bb594e439f7ed7c89667c065a6f8";
            s_hashes["content\\objects\\object_happythought.object"] = "853468b2beb82f960ec091c332dcd594";
            s_hashes["content\\objects\\object_haybail.object"] = "6564393bc3b60014a2e6cf040be75d22";
            s_hashes["content\\objects\\object_helicopterf.object"] = "e370327d67f403d3f0ea0ebd454c54cf";
            s_hashes["content\\objects\\object_helicopterl.object"] = "1068672f8692c749720b64ffc31976d0";
            s_hashes["content\\objects\\object_hovernode.object"] = "eb2e7c3ba3c7dda101845f3bb1930a66";
            s_hashes["content\\objects\\object_insectmonster.object"] = "6ca777f721ff07078b9d8715a459652c";
            s_hashes["content\\objects\\object_insectnerd.object"] = "d0449a8d825f7ac1c710d5bcbc797622";
            s_hashes["content\\objects\\object_intercom.object"] = "62ffb2b9b413c2a37fd629a43f4bfff6";
            s_hashes["content\\objects\\object_janitor.object"] = "6f7ce94082e7efe9d13adbd3d548c938";
            s_hashes["content\\objects\\object_ladder.object"] = "a505a1b05e30ad1579e3ac353abdc5ce";
            s_hashes["content\\objects\\object_laddertop.object"] = "425301a516af9580873acd76fd0a97b6";
            s_hashes["content\\objects\\object_lamp.object"] = "25478246c87537c0d59d1405dd0015d9";
            s_hashes["content\\objects\\object_lamppost.object"] = "ec52c4d2cb21c1f999898a38bef37f00";
            s_hashes["content\\objects\\object_lazy_guard.object"] = "aefbb1d8d158d1f527c72c7e0e1efe5d";
            s_hashes["content\\objects\\object_lever.object"] = "b806b655440909925df267d5a426ca30";
            s_hashes["content\\objects\\object_lift.object"] = "c10903215aa10f52d95e7537447539ef";
            s_hashes["content\\objects\\object_light.object"] = "e0c76587f31cac42f8961c5d7b5950ef";
            s_hashes["content\\objects\\object_lightcan.object"] = "3e165a1239e8617721634f8d70c77f6c";
            s_hashes["content\\objects\\object_lightflash.object"] = "06c9760ff833deca9789b4d1257d5cf0";
            s_hashes["content\\objects\\object_lightmap.object"] = "a52b2a02436861493d937dbb70d4947b";
            s_hashes["content\\objects\\object_machine.object"] = "567d0f8b5824d65570cfa0fc12789f43";
            s_hashes["content\\objects\\object_metaldoor.object"] = "e1a9e5dcb435a71012d26a574ae97b08";
            s_hashes["content\\objects\\object_minecart.object"] = "ba2a52d3156ebd82dd7adbbb23b85b95";
            s_hashes["content\\objects\\object_minetrack.object"] = "259bc621a9f829e25bc7a8d4479afd26";
            s_hashes["content\\objects\\object_miscchar.object"] = "9cd6f84fb09797258f667ab462a07247";
            s_hashes["content\\objects\\object_molly.object"] = "aff196c676631971a2189b3f8e7591a5";
            s_hashes["content\\objects\\object_music1.object"] = "663bae9d1bd0542d7b8275c7036a289f";
            s_hashes["content\\objects\\object_narrator.object"] = "c2592a40615c338baf758706baee4d0e";
            s_hashes["content\\objects\\object_ninja.object"] = "4f3b29fee4e2906963a75940569ac0be";
            s_hashes["content\\objects\\object_ninja_cam.object"] = "025d1f3ead4227aeb82647e5d47ab4b2";
            s_hashes["content\\objects\\object_node.object"] = "72268be6805efd34bcfd201949794254";
            s_hashes["content\\objects\\object_nurse.object"] = "06dfe41f8d99d102ef6396a512c702b3";
            s_hashes["content\\objects\\object_olamp.object"] = "7082bd7bfb819733e327df7132d9a745";
            s_hashes["content\\objects\\object_phone.object"] = "8727a773a10dc659e0faf04309e0f1fb";
            s_hashes["content\\objects\\object_powerbutton.object"] = "f995cf89a43ebe9c3c5372108066877b";
            s_hashes["content\\objects\\object_powernode.object"] = "5623bfb2144354be2e93370f2870cdb4";
            s_hashes["content\\objects\\object_powernodesparker.object"] = "25907acce8c13ee14a2fa0fe8271c2f7";
            s_hashes["content\\objects\\object_quizhost.object"] = "93dcdb8f9a507deba9a1a06ac464ee96";
            s_hashes["content\\objects\\object_quizjock.object"] = "fc79dfa4f87a07da008e8f102897c592";
            s_hashes["content\\objects\\object_quizlogo.object"] = "c6474070e1927171a5a4fe0dc70e79f5";
            s_hashes["content\\objects\\object_quiznerd.object"] = "029eb0658eb7877012155f166ba40369";
            s_hashes["content\\objects\\object_quizspinner.object"] = "acfb34429c73d27b07c7a11de4c53716";
            s_hashes["content\\objects\\object_respawn.object"] = "9c723c355d74db1a762ed983dd3b5539";
            s_hashes["content\\objects\\object_ropetether.object"] = "f59e9d5e3897ebcef500a698ca566d8b";
            s_hashes["content\\objects\\object_script.object"] = "6117600134c08707787fdd14e7c95d0b";
            s_hashes["content\\objects\\object_scriptdelegate.object"] = "fb5d7e16a9ea6542b41e5d34862e3a00";
            s_hashes["content\\objects\\object_scripttrigger.object"] = "c4c700666adba88fae4fa64af9d66cf5";
            s_hashes["content\\objects\\object_securitybot.object"] = "e80468afa03c390ad7bbbc8b763b28a1";
            s_hashes["content\\objects\\object_sequencer.object"] = "2460bfa3c6e4249517b673dc8cd843e1";
            s_hashes["content\\objects\\object_sewerguitarist.object"] = "8d3faa20c4c8032b9cf68e4278b7e83c";
            s_hashes["content\\objects\\object_sky.object"] = "c5ea4caa5cd8a9bf05f7908b2825a011";
            s_hashes["content\\objects\\object_sparker.object"] = "acd6e3e46635fbd4356258f1b851b690";
            s_hashes["content\\objects\\object_sparkerscript.object"] = "0e37e48af62d3353c04bcf77d115b561";
            s_hashes["content\\objects\\object_sparkfx.object"] = "2bb7c73cdeec3253544c5cd375b57bb2";
            s_hashes["content\\objects\\object_spawnontouch.object"] = "39882cff69e3003a0fc08ea2bd3d68ba";
            s_hashes["content\\objects\\object_spotlight.object"] = "a48e3e7ad16e92973179001d5b975900";
            s_hashes["content\\objects\\object_sprinkler.object"] = "c378efb5f06f250e744c77da8cd388d7";
            s_hashes["content\\objects\\object_superheater.object"] = "8de45826a2e5604792c93f5bfcfc1db3";
            s_hashes["content\\objects\\object_system.object"] = "cc252be15a02431078b568a3e6c902ed";
            s_hashes["content\\objects\\object_threeway_rotate.object"] = "6c01eff19f7d5dcebb90ee6b4f76ae27";
            s_hashes["content\\objects\\object_torch.object"] = "31c1ad61cdb06f49e49961f236dadafe";
            s_hashes["content\\objects\\object_tree.object"] = "7b8847f397b400a134ee0aca73add51d";
            s_hashes["content\\objects\\object_tvscreen.object"] = "2252d9f8bcffd112fcdc296510813387";
            s_hashes["content\\objects\\object_uniform_item.object"] = "c91c12b29bb49b048580183ec4a20fbe";
            s_hashes["content\\objects\\object_usearea.object"] = "1f062fc2bdc482cd8cf1c0d0839b7c1b";
            s_hashes["content\\objects\\object_usedecal.object"] = "c32ea2960490a899174455f20d675999";
            s_hashes["content\\objects\\object_valve.object"] = "5354664fd24d14dcba2c2a7f79f20ffd";
            s_hashes["content\\objects\\object_valve_item.object"] = "04284f05f5b546ee61d7ad24c909ae23";
            s_hashes["content\\objects\\object_voyage.object"] = "6ee5645b01d2a87953b3cf8f477c725a";
            s_hashes["content\\objects\\object_warpsparks.object"] = "af1bdea2ccb666d4294bdcef1fc325c1";
            s_hashes["content\\objects\\object_washingmachine.object"] = "c71b26986af455f78df17ea62f2c6b3f";
            // The plain water object has its own value, distinct from the five colour variants
            // that follow. A caller cannot infer one entry's value from another's name; each path
            // must be looked up on its own.
            s_hashes["content\\objects\\object_water.object"] = "5c192edd306c1fe17ad3093bf48935b4";
            // The blue, green, magenta, red and yellow water entries all store one identical
            // string. Looking up any of these five paths returns the same value. A value on its
            // own therefore cannot show which of these five paths it came from. Only the key
            // distinguishes them.
            s_hashes["content\\objects\\object_water_blue.object"] = "0dd88d874ed26a60e4205c9f426332b3";
            s_hashes["content\\objects\\object_water_green.object"] = "0dd88d874ed26a60e4205c9f426332b3";
            s_hashes["content\\objects\\object_water_magenta.object"] = "0dd88d874ed26a60e4205c9f426332b3";
            s_hashes["content\\objects\\object_water_red.object"] = "0dd88d874ed26a60e4205c9f426332b3";
            s_hashes["content\\objects\\object_water_yellow.object"] = "0dd88d874ed26a60e4205c9f426332b3";
            s_hashes["content\\objects\\object_wire.object"] = "7019e67b7739f1d442169955e42cd581";
            s_hashes["content\\objects\\object_wlamp.object"] = "d416356b0dd7cd5c5fccc3d9bf553a46";
            s_hashes["content\\objects\\object_woodcrate.object"] = "ca15f25e63942740a5d7a816d5bf52bf";
            s_hashes["content\\objects\\object_zman.object"] = "39085206f0beb06320a8b5c8bfdb1498";
            // Scene entries use the content\scenes folder and the ".scene" extension. This is the
            // last of the three groups the constructor writes. The eight scene assignments follow
            // the same exact-match and overwrite rules as the scripts and objects above.
            s_hashes["content\\scenes\\asylum.scene"] = "8dbde9f9dc86ad2c4f8bec18ef2c2cbe";
            s_hashes["content\\scenes\\canyon.scene"] = "2ffc35c2f4a30e3881787d88e6eb7b09";
            s_hashes["content\\scenes\\crashsite.scene"] = "16b6e7315ce36d04273239c1a006181a";
            s_hashes["content\\scenes\\intro_scene.scene"] = "cca821d307e64320d0254b58b81458db";
            s_hashes["content\\scenes\\main_hub.scene"] = "267cb232a72577a2f811b233440bb3aa";
            s_hashes["content\\scenes\\minecart.scene"] = "dda87e9d9f35cc509f995fcad404078f";
            s_hashes["content\\scenes\\skyfortress.scene"] = "f2dc7d2de706c34e2bdc7894442510eb";
            // This is the final write; after it the constructor returns with no other effect. From
            // this point every key listed above is present in s_hashes unless later code removes
            // it. Once type initialization finishes, any reader can rely on the table being
            // filled, because the runtime completes the static initializers before granting the
            // first static field access.
            s_hashes["content\\scenes\\untitled.scene"] = "6496f6935b44a5564e202d92fcc78c85";
        }
    }
}
