namespace TimeManagerEngine{
	public enum AchievementType{
		Expert01,
		Expert02,
		Expert03,
		Expert04,
		ExpertSE,
		Expert05,
		Expert06,
		Expert07,
		Expert08,
		Champion,
		IskIntellect,
		OtkrPuti,
		Worker,
		Gremlin5,
		OpenedChest20,
		AllLevelResource99,
		RestoreBridge20,
		TakeResource1000,
		Ciclop,
		Builder,
		Mummy,
		AllTrophies,


		/// <summary>
		/// MAX counts the achievement types; new types go above it.
		/// </summary>
		MAX
	}

	public enum ActionType {
		/// <summary>
		/// Act_None is a placeholder for achievement items that are not implemented yet.
		/// </summary>
		Act_None,			//	Пока для всех пунктов достижений, которые еще не реализованы

		Act_Obj_Build,		//	Постройка
		Act_Obj_Upgrade,	//	Улучшение постройки
		Act_Obj_Work,		//	Открытие сундука или взаимодействие с другим объектом
		Act_Obj_Demolish,	//	Снос постройки
		Act_Res_Take,		//	Сбор ресурсов
		Act_Obst_Remove,	//	Удаление препятствия
		Act_Res_Product,	//	Какой-либо ресурс произведен
		Act_Obj_SpeedUpProduction,	//	Ускорение производства
		Acr_Obj_Enable,		//	Включение объекта

		/// <summary>
		/// Act_MaxIndex counts the action types; new actions go above it to keep it last.
		/// </summary>
		Act_MaxIndex
	}
}
