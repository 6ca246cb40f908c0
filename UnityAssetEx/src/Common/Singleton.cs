namespace Common
{
	/// <summary>
	/// 泛型单件类
	/// </summary>
	public class Singleton<T> where T : new()
	{
		/// <summary>
		/// 获取单一实例的属性
		/// </summary>
		public static T singleton
		{
			get
			{
				// The unlocked check skips the lock once the instance exists, and the check inside
				// the lock keeps two threads from both constructing it.
				if (s_singleton == null)
				{
					lock (s_objectLock)
					{
						if (s_singleton == null)
						{
							// Created lazily on first access. A public constructor on T still lets
							// callers make further instances.
							s_singleton = new T();
						}
					}
				}

				return s_singleton;
			}
		}     

		#region 受保护构造
		/// <summary>
		/// 构造函数
		/// </summary>
		protected Singleton()
		{
		}
		#endregion

		#region 成员变量
		/// <summary>
		/// 单件实例
		/// </summary>
		private static T s_singleton = default(T);

		/// <summary>
        /// 单件实现的锁
		/// </summary>
		private static object s_objectLock = new object();
		#endregion
	}
}
