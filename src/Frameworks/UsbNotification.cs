using System;
using System.Management;

namespace LensUtility.Frameworks
{
	#region EventArgs-class

	/// <summary>
	/// Event data for ports being inserted or removed, with the serial port names. Both are fixed
	/// at construction.
	/// </summary>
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
