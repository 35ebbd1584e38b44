/*
 * Holds one script entity: a name, 32 script slots each paired with a raw byte list, and an
 * optional field model with its infos. The constructor seeds slot 0 with a return event and a
 * matching 0x00 byte, so that slot starts non-empty, and leaves the other 31 slots empty.
 */
using System.Collections.Generic;
using soldier;
using soldier.Events;

namespace soldier
{
	/// <summary>
	/// Logic handler for an entity in a script.
	/// </summary>
	public class FF7Entity
	{
		string _name;
		FF7EventList[] _scripts;
		List<byte>[] _datas;
		FF7FieldModel _model;
		StrModelInfos _infos;
		bool _has_model;
		
		
		public FF7Entity()
		{
			_name = "";
			_has_model = false;
			_scripts = new FF7EventList[32];
			_datas = new List<byte>[32];
			for(int i = 0; i < 32; ++i)
			{
				_scripts[i] = new FF7EventList();
				_datas[i] = new List<byte>();
				if(i == 0)
				{
					_scripts[i].Add(new EVT_RET());
					_datas[i].Add(0x00);
				}
			}
		}

		
		#region Accessors
		public string Name
		{
			get { return _name; }
			// Names longer than eight characters are cut, so "ABCDEFGHIJ" becomes "ABCDEFGH"; a
			// null value throws when Length is read.
			set { if(value.Length > 8) _name = value.Substring(0, 8);
				else _name = value; }
		}
		
		public FF7EventList[] Scripts
		{
			get { return _scripts; }
			set { _scripts = value; }
		}
		
		public List<byte>[] ScriptData
		{
			get { return _datas; }
		}
		
		public FF7FieldModel Model
		{
			get { return _model; }
			// HasModel tracks every Model assignment: true for a non-null model, false after null
			// is set.
			set { _model = value; _has_model = false; if(value != null) _has_model = true; }
		}
		
		public StrModelInfos ModelInfos
		{
			get { return _infos; }
			set { _infos = value; }
		}
		
		public bool HasModel
		{
			get { return _has_model; }
		}
		#endregion
	}
}
