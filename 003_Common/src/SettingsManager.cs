/*
 * Single shared settings holder whose ShouldUseAnimatedTransitions always returns false, so
 * transitions are never animated.
 */
using System;

namespace Common
{
	public sealed class SettingsManager
	{
		static readonly SettingsManager _Instance = new SettingsManager();

		public SettingsManager() {}

		public static SettingsManager Instance {
			get {
				return _Instance;
			}
		}

		public static Boolean ShouldUseAnimatedTransitions {
			get {
				return false;
			}
		}
	}
}
