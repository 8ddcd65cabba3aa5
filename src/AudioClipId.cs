/*
 * Lists the audio clips the engine can name, music tracks and sound effects together, as one enum
 * with no explicit values, so each member is numbered by its position, starting at 0.
 */
namespace TimeManagerEngine
{
public enum AudioClipId
{
	music_main_menu,
	music_comics,
	music_01,
	music_02,
	music_03,

	sound_btn_click,
	sound_worker_start_walk,
	sound_fireman_start_walk,
	sound_druid_start_walk,

	sound_resources_picked,
	sound_no_enough_resources,
	sound_farming_resources,
	sound_building,
	sound_task_completed,
	sound_mission_completed,

	sound_produce_food,
	sound_produce_wood,
	sound_produce_stone,
	sound_produce_crystal,
	
	sound_tutorial_appear,
	sound_tutorial_disappear,
	
	sound_clocking,
	sound_achievement_earn,
	
	sound_enemy_appear,	
	sound_druid_cast,
	
	sound_fireman_horn,
	sound_fireman_water,
	
	sound_well,
	sound_portal,
	sound_altar,
	
	sound_enemy,
	
	sound_bonus_speed,
	sound_bonus_work,
	sound_bonus_freeze,
	sound_bonus_ready,

	sound_worker_build,
	sound_worker_cut,
	sound_worker_mine,
	
	sound_firework,

	sound_humorist_start_walk,
	
	sound_chest_die,
	sound_fern_opened,
	sound_chest_click,
	
	sound_lantern,
	sound_jack_lantern_build,
	sound_jack_lantern_enable,
	
	sound_christmas_tree,
	sound_christmas_toy,

	sound_bonus_production,

	// Quest specific

	quest_head_sfinks_st_2,
	quest_head_sfinks_st_3,

	quest_lapa_sfinks_st_2,
	quest_lapa_sfinks_st_3,

	quest_sfinks_st_3,

	quest_airballoon_basket_st_3,
	quest_airballoon_st_3,

	quest_observatory_st_3,

	quest_ship_st_3,

	quest_holding_device_st_3,

	quest_tower_st_3,

	quest_ray_gun_st_3,

	sound_hall,
	sound_chest_open,
	sound_tunnel_explosion,

	sound_launch_metro,
	sound_steam_bridge_drops,

	/// <summary>
	/// music_04 and music_05 sit far from music_01 to music_03, so the music members do not form
	/// one contiguous numeric range.
	/// </summary>
	music_04,
	music_05,

	sound_eagle,
	sound_impuls01,
	sound_impuls06,
	sound_meteoshield,
	sound_probespy,
	sound_radio3,
	sound_steam01,
	sound_steamboat,
	sound_engine,
	sound_ramkick1,
	sound_superweapon,
	sound_drilling_rig,
	/// <summary>
	/// A member added after this one leaves every existing value unchanged, but one inserted higher
	/// up shifts the value of every member below it.
	/// </summary>
	sound_robot,
}
}
