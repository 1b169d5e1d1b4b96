// MSP2003 and MSP2010: a working replacement for the Microsoft Project XML readers. It reads the
// XML that Microsoft Project saves (root Project in the namespace
// http://schemas.microsoft.com/project, the same for 2003 and 2010) into its tasks, resources and
// assignments. The MSP2003 and MSP2010 assemblies are both built from this file, under their own
// names.
using System.Collections.Generic;
using System.Xml.Linq;
#if MSP2003
using E_TYPE = MSP2003.E_TYPE_3;

namespace MSP2003
#else
using E_TYPE = MSP2010.E_TYPE_5;

namespace MSP2010
#endif
{
	/// <summary>A link's type, numbered as the format numbers Type.</summary>
#if MSP2003
	public enum E_TYPE_3 { TYPE_FF = 0, TYPE_FS = 1, TYPE_SF = 2, TYPE_SS = 3 }

	public class MP11
#else
	public enum E_TYPE_5 { FF = 0, FS = 1, SF = 2, SS = 3 }

	public class MP14
#endif
	{
		public clsCollection<Task> oTasks = new clsCollection<Task>();
		public clsCollection<Resource> oResources = new clsCollection<Resource>();
		public clsCollection<Assignment> oAssignments = new clsCollection<Assignment>();

		/// <summary>Reads the file, replacing whatever an earlier call read. Resources are keyed
		/// "K" + UID.</summary>
		public void ReadXML(string sFileName)
		{
			XNamespace ns = "http://schemas.microsoft.com/project";
			XElement oProject = XDocument.Load(sFileName).Root;
			oTasks = new clsCollection<Task>();
			oResources = new clsCollection<Resource>();
			oAssignments = new clsCollection<Assignment>();
			foreach (XElement oElement in oProject.Elements(ns + "Tasks").Elements(ns + "Task"))
			{
				Task oTask = new Task();
				oTask.lUID = (int)oElement.Element(ns + "UID");
				oTask.sName = (string)oElement.Element(ns + "Name");
				oTask.dtStart = (System.DateTime)oElement.Element(ns + "Start");
				oTask.dtFinish = (System.DateTime)oElement.Element(ns + "Finish");
				oTask.lOutlineLevel = (int)oElement.Element(ns + "OutlineLevel");
				foreach (XElement oLinkElement in oElement.Elements(ns + "PredecessorLink"))
				{
					TaskPredecessorLink oLink = new TaskPredecessorLink();
					oLink.lPredecessorUID = (int)oLinkElement.Element(ns + "PredecessorUID");
					oLink.yType = (E_TYPE)(int)oLinkElement.Element(ns + "Type");
					oTask.oPredecessorLink_C.Add(oLink, "");
				}
				oTasks.Add(oTask, "K" + oTask.lUID);
			}
			foreach (XElement oElement in oProject.Elements(ns + "Resources").Elements(ns + "Resource"))
			{
				Resource oResource = new Resource();
				oResource.sName = (string)oElement.Element(ns + "Name");
				oResources.Add(oResource, "K" + (int)oElement.Element(ns + "UID"));
			}
			foreach (XElement oElement in oProject.Elements(ns + "Assignments").Elements(ns + "Assignment"))
			{
				Assignment oAssignment = new Assignment();
				oAssignment.lTaskUID = (int)oElement.Element(ns + "TaskUID");
				oAssignment.lResourceUID = (int)oElement.Element(ns + "ResourceUID");
				oAssignments.Add(oAssignment, "");
			}
		}
	}

	/// <summary>Item reads a number as the 1-based position in file order, any other string as
	/// a key.</summary>
	public class clsCollection<T>
	{
		List<T> mp_oItems = new List<T>();
		Dictionary<string, T> mp_oKeys = new Dictionary<string, T>();

		public int Count
		{
			get { return mp_oItems.Count; }
		}
		public T Item(string sIndex)
		{
			int lIndex;
			return int.TryParse(sIndex, out lIndex) ? mp_oItems[lIndex - 1] : mp_oKeys[sIndex];
		}
		internal void Add(T oItem, string sKey)
		{
			mp_oItems.Add(oItem);
			mp_oKeys[sKey] = oItem;
		}
	}

	public class Task
	{
		public int lUID;
		public string sName;
		public System.DateTime dtStart;
		public System.DateTime dtFinish;
		public int lOutlineLevel;
		public clsCollection<TaskPredecessorLink> oPredecessorLink_C = new clsCollection<TaskPredecessorLink>();
	}

	public class TaskPredecessorLink
	{
		public int lPredecessorUID;
		public E_TYPE yType;
	}

	public class Resource
	{
		public string sName;
	}

	public class Assignment
	{
		public int lTaskUID;
		public int lResourceUID;
	}
}
