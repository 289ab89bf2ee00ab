/*
 * Declares a marker attribute for assemblies and classes, carrying one text field.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Management;
namespace DrareRen.Skater
{
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
	public class Skater_NET_Obfuscator_720201944541 : Attribute
	{
		/// <summary>
		/// Being a public field, it can be set as a named argument wherever the attribute is
		/// applied.
		/// </summary>
		public string cpi;
	}
}
