/*
 * Runs start, stop, kill and restart over a set of ManagedService objects, by default every entry
 * in NDevApp.ManagedServices. Each bulk call starts the icon animation on Parent, acts on the
 * services one at a time in collection order, and then stops the animation. Parent must be set
 * before any of these calls.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Reflection;
using System.ServiceProcess;
using System.Management;
using System.Collections;
using System.Windows.Forms;

namespace Renravo.NDev
{
	public class ManagedServiceController
	{
		public static readonly string MISSING_SERVICE_KEYWORD = "[Missing]";
		private static object SyncRoot = new object();

		static ManagedServiceController()
		{
			// Registers an empty exit handler once, when the type is first used.
			Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
		}

		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Builds a new map from display name to service name on every read. Dictionary.Add throws
		/// if two installed services share a display name.
		/// </summary>
		internal static Dictionary<string, string> AllLocalServices
		{
			get
			{
				Dictionary<string, string> res = new Dictionary<string, string>();
				foreach (System.ServiceProcess.ServiceController svc in System.ServiceProcess.ServiceController.GetServices())
				{
					res.Add(svc.DisplayName, svc.ServiceName);
				}
				return res;
			}
		}

		internal static Dictionary<string, ManagedService> ManagedServices
		{
			get
			{
				return NDevApp.ManagedServices;
			}
		}
		
		public static NDevApp Parent;
		/// <summary>
		/// An exception from any service ends the loop and skips StopAnimateIcon, so the services
		/// after it are not acted on.
		/// </summary>
		public static void RestartServices(ICollection<ManagedService> svcList)
		{
			Parent.StartAnimateIcon();
			foreach (ManagedService svc in svcList)
			{
				svc.Restart();
			}
			Parent.StopAnimateIcon();
		}

		public static void RestartServices()
		{
			RestartServices(ManagedServices.Values);
		}

		public static void StopServices(ICollection<ManagedService> svcList)
		{
			Parent.StartAnimateIcon();
			foreach (ManagedService svc in svcList)
			{
				svc.Stop();
			}
			Parent.StopAnimateIcon();
		}

		public static void StopServices()
		{
			StopServices(ManagedServices.Values);
		}

		public static void KillServices(ICollection<ManagedService> svcList)
		{
			Parent.StartAnimateIcon();
			foreach (ManagedService svc in svcList)
			{
				svc.Kill();
			}
			Parent.StopAnimateIcon();
		}

		public static void KillServices()
		{
			KillServices(ManagedServices.Values);
		}

		public static void StartServices(ICollection<ManagedService> svcList)
		{
			Parent.StartAnimateIcon();
			foreach (ManagedService svc in svcList)
			{
				svc.Start();
			}
			Parent.StopAnimateIcon();
		}

		public static void StartServices()
		{
			StartServices(ManagedServices.Values);
		}

	}
}
