/*
 * Defines an attribute, allowed once per assembly or class, that holds one pack URI text pattern.
 */
using System;

namespace DrareRen.Skater
{
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false)]
	public class Skater_NET_Obfuscator_272024105319 : Attribute
	{
		/// <summary>
		/// The {ASSEMBLYNAME} and {DEST} placeholders stay literal here; this class never fills
		/// them in.
		/// </summary>
		public string gea = "pack://application:,,,/{ASSEMBLYNAME};component/skater.net/user_profiles/user1/{DEST}";
	}
}
