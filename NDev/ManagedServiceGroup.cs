/*
 * Pairs a name with a list of ManagedService objects. The list is held by reference, so changes
 * made through the caller's list are seen here.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using System.ServiceProcess;
using System.Management;
using System.Windows.Forms;

namespace Renravo.NDev
{
	public class ManagedServiceGroup
	{
		private string m_name;
		private List<ManagedService> m_services;

		public ManagedServiceGroup(string name, List<ManagedService> services)
		{
			m_name = name;
			m_services = services;
		}

		#region Public Properties

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public List<ManagedService> Services
		{
			get
			{
				return m_services;
			}
			set
			{
				m_services = value;
			}
		}
		#endregion
	}
}
