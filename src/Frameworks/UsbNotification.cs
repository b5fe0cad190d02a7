/*
 * Watches device changes on Windows through WMI and reports serial port insertions and removals to
 * subscribers. The first subscriber takes a snapshot of the port names and starts the watcher.
 * Each device event compares a fresh list with that snapshot and then replaces it.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace LensUtility.Frameworks
{
	/// <summary>
	/// Raises PortsChanged when a serial port appears or goes away. It watches Windows device
	/// changes from the first subscription on, and compares the port names before and after each.
	/// </summary>
	public static class SerialPortService
	{
		/// <summary>
		/// Guards the handler list, the watcher and the port snapshot. It is shared by subscription
		/// and by the watcher's event thread.
		/// </summary>
		private static readonly object sync = new object();
		private static string[] serialPorts;
		private static ManagementEventWatcher watcher;
		private static EventHandler<PortsChangedArgs> portsChanged;

		public static event EventHandler<PortsChangedArgs> PortsChanged
		{
			add
			{
				lock (sync)
				{
					portsChanged += value;
					if (watcher == null)
					{
						// The snapshot is taken before the watcher starts, so the first event has
						// a baseline to compare against.
						serialPorts = SerialPort.GetPortNames();
						watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent"));
						watcher.EventArrived += (sender, e) => CheckForChanges();
						watcher.Start();
					}
				}
			}
			remove
			{
				lock (sync)
				{
					portsChanged -= value;
				}
			}
		}

		private static void CheckForChanges()
		{
			PortsChangedArgs args = null;
			lock (sync)
			{
				var current = SerialPort.GetPortNames();
				// New names are checked first, so an event with one port added and another removed
				// is reported as Insertion. Either way, args carry the full current list.
				if (current.Except(serialPorts).Any())
				{
					args = new PortsChangedArgs(EventType.Insertion, current);
				}
				else if (serialPorts.Except(current).Any())
				{
					args = new PortsChangedArgs(EventType.Removal, current);
				}
				// The snapshot is replaced even when nothing changed, so later comparisons use the
				// latest list.
				serialPorts = current;
			}
			if (args != null)
			{
				// Handlers are invoked outside the lock, with a null sender.
				portsChanged?.Invoke(null, args);
			}
		}
	}

	#region EventArgs-class

	public class PortsChangedArgs : EventArgs
	{
		#region Constructors

		public PortsChangedArgs(EventType eventType, String[] serialPorts)
		{
			_eventType = eventType;
			_serialPorts = serialPorts;
		}

		#endregion

		#region Properties

		public String[] SerialPorts
		{
			get { return _serialPorts; }
		}

		public EventType EventType
		{
			get { return _eventType; }
		}

		#endregion

		#region Member-Variables

		private readonly EventType _eventType;
		private readonly String[] _serialPorts;

		#endregion
	}

	#endregion

	#region Enums

	public enum EventType
	{
		Insertion,
		Removal,
	}

	#endregion
}
