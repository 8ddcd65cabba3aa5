using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Holds per-axis curves that are added to a window's default transform over time; a missing or
	/// empty curve leaves that axis at zero offset.
	/// </summary>
	public class wqCustomClip : MonoBehaviour
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		// Параметры анимации ---------------------------------------------------------------------------------------------------------
		public float MaxAnimTime
		{
			get { return maxAnimTime; }
		}
		
		// Позиция по оси X
		public AnimationCurve PositionX
		{
			get {return positionX;}
			set {positionX = value;}
		}
		
		// Позиция по оси Y
		public AnimationCurve PositionY
		{
			get {return positionY;}
			set {positionY = value;}
		}
		
		// Позиция по оси Z
		public AnimationCurve PositionZ
		{
			get {return positionZ;}
			set {positionZ = value;}
		}
		
		// Скейл по оси X
		public AnimationCurve ScaleX
		{
			get {return scaleX;}
			set {scaleX = value;}
		}
		
		// Скейл по оси Y
		public AnimationCurve ScaleY
		{
			get {return scaleY;}
			set {scaleY = value;}
		}
		
		// Скейл по оси Z
		public AnimationCurve ScaleZ
		{
			get {return scaleZ;}
			set {scaleZ = value;}
		}
		
		// Угол по оси X
		public AnimationCurve EulerAngleX
		{
			get {return eulerAngleX;}
			set {eulerAngleX = value;}
		}
		
		// Угол по оси Y
		public AnimationCurve EulerAngleY
		{
			get {return eulerAngleY;}
			set {eulerAngleY = value;}
		}
		
		// Угол по оси Z
		public AnimationCurve EulerAngleZ
		{
			get {return eulerAngleZ;}
			set {eulerAngleZ = value;}
		}
		
		// Значение прозрачности окна
		public AnimationCurve AlphaValue
		{
			get {return alphaValue;}
			set {alphaValue = value;}
		}

		// Позиция по оси X
		[SerializeField]
		private AnimationCurve positionX;
		
		// Позиция по оси Y
		[SerializeField]
		private AnimationCurve positionY;
		
		// Позиция по оси Z
		[SerializeField]
		private AnimationCurve positionZ;
		
		// Скейл по оси X
		[SerializeField]
		private AnimationCurve scaleX;
		
		// Скейл по оси Y
		[SerializeField]
		private AnimationCurve scaleY;
		
		// Скейл по оси Z
		[SerializeField]
		private AnimationCurve scaleZ;
		
		// Угол по оси X
		[SerializeField]
		private AnimationCurve eulerAngleX;
		
		// Угол по оси Y
		[SerializeField]
		private AnimationCurve eulerAngleY;
		
		// Угол по оси Z
		[SerializeField]
		private AnimationCurve eulerAngleZ;
		
		// Значение прозрачности окна
		[SerializeField]
		private AnimationCurve alphaValue;
		/// <summary>
		/// Length of the clip: the time of the latest last key over all curves, or 0 if every curve
		/// is missing or empty.
		/// </summary>
		private float maxAnimTime                           = 0;


		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		void Awake()
		{
			// Вычисляем по какому графику самое большое время и устанавливаем его
			// Позиция
			if (positionX != null && positionX.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, positionX[positionX.keys.Length - 1].time);
			if (positionY != null && positionY.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, positionY[positionY.keys.Length - 1].time);
			if (positionZ != null && positionZ.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, positionZ[positionZ.keys.Length - 1].time);
			// Скейл
			if (scaleX != null && scaleX.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, scaleX[scaleX.keys.Length - 1].time);
			if (scaleY != null && scaleY.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, scaleY[scaleY.keys.Length - 1].time);
			if (scaleZ != null && scaleZ.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, scaleZ[scaleZ.keys.Length - 1].time);
			// Угол
			if (eulerAngleX != null && eulerAngleX.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, eulerAngleX[eulerAngleX.keys.Length - 1].time);
			if (eulerAngleY != null && eulerAngleY.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, eulerAngleY[eulerAngleY.keys.Length - 1].time);
			if (eulerAngleZ != null && eulerAngleZ.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, eulerAngleZ[eulerAngleZ.keys.Length - 1].time);
			// Прозрачность
			if (alphaValue != null && alphaValue.keys.Length != 0) maxAnimTime = Mathf.Max(maxAnimTime, alphaValue[alphaValue.keys.Length - 1].time);
		}

		// ------------------------------
		// 	 USEFUL METHODS
		// ------------------------------
		// Позиция окна в заданный момент времени
		public Vector3 GetPosition(float animTime)
		{
			Vector3 position = Vector3.zero;
			
			// Перемещение окна
			if (positionX != null && positionX.keys.Length != 0) position.x = positionX.Evaluate(animTime);
			if (positionY != null && positionY.keys.Length != 0) position.y = positionY.Evaluate(animTime);
			if (positionZ != null && positionZ.keys.Length != 0) position.z = positionZ.Evaluate(animTime);
			
			return position;
		}
		
		// Скейл окна в заданный момент времени
		public Vector3 GetScale(float animTime)
		{
			// Scale curves are offsets added to the default scale, so an absent curve means no
			// change, not zero scale.
			Vector3 scale = Vector3.zero;
			
			// Скейл окна
			if (scaleX != null && scaleX.keys.Length != 0) scale.x = scaleX.Evaluate(animTime);
			if (scaleY != null && scaleY.keys.Length != 0) scale.y = scaleY.Evaluate(animTime);
			if (scaleZ != null && scaleZ.keys.Length != 0) scale.z = scaleZ.Evaluate(animTime);
			
			return scale;
		}
		
		// Углы наклона окна в заданный момент времени
		public Vector3 GetEulerAngles(float animTime)
		{
			Vector3 eulerAngles = Vector3.zero;
			
			// Наклон окна
			if (eulerAngleX != null && eulerAngleX.keys.Length != 0) eulerAngles.x = eulerAngleX.Evaluate(animTime);
			if (eulerAngleY != null && eulerAngleY.keys.Length != 0) eulerAngles.y = eulerAngleY.Evaluate(animTime);
			if (eulerAngleZ != null && eulerAngleZ.keys.Length != 0) eulerAngles.z = eulerAngleZ.Evaluate(animTime);
			
			return eulerAngles;
		}
		
		// Прозрачность окна в заданный момент времени
		public float GetAlphaValue(float animTime)
		{
			// Alpha is clamped to 0..1 because curve values can overshoot; with no curve the
			// window is fully opaque.
			if (alphaValue != null && alphaValue.keys.Length != 0)
				return Mathf.Clamp(alphaValue.Evaluate(animTime), 0, 1);
			
			return 1;
		}
		
		// Проверка анимации, законена она или нет
		public bool IsAnimFinished(float animTime)
		{
			// A clip of length 0 counts as finished at once, though the window coroutine still
			// applies one frame.
			return animTime >= maxAnimTime;
		}
    }
}
