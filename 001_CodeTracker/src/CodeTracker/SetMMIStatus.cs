/*
 * Revit commands that write a fixed MMI level as text into the ParameterIds.MMI parameter. Each
 * concrete class only passes its number to the base constructor. Execute hands that text and the
 * active UI document to SharedParameterCommands.PickAndTagElements and returns its result
 * unchanged. By class name, the levels fall into design (100 to 380), construction (400 to 480)
 * and operational (500 to 520) groups. TransactionMode.Manual means Revit opens no transaction for
 * the command, so any model change must happen inside transactions started by the called code. A
 * new level needs only one more subclass with the attribute and its number.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{
	/// <summary>
	/// Sets the MMI level (model maturity index) on the selected elements, or else on the elements the user picks until Esc.
	/// </summary>
	public abstract class SetMMIStatus : IExternalCommand
	{
		/// <summary>
		/// Stored once as decimal text; for example, base(320) stores "320", the exact value
		/// written to the parameter.
		/// </summary>
		private readonly string level;

		protected SetMMIStatus(int level)
		{
			this.level = level.ToString();
		}

		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			// Every command shares this path; only the level text differs between them.
			return SharedParameterCommands.PickAndTagElements(commandData.Application.ActiveUIDocument, level, ParameterIds.MMI);
		}
	}

	/// <summary>
	/// Each command class carries its own attribute, and the base class has none.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus100 : SetMMIStatus
	{
		public SetDesignStatus100() : base(100) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus200 : SetMMIStatus
	{
		public SetDesignStatus200() : base(200) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus300 : SetMMIStatus
	{
		public SetDesignStatus300() : base(300) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus320 : SetMMIStatus
	{
		public SetDesignStatus320() : base(320) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus340 : SetMMIStatus
	{
		public SetDesignStatus340() : base(340) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus360 : SetMMIStatus
	{
		public SetDesignStatus360() : base(360) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetDesignStatus380 : SetMMIStatus
	{
		public SetDesignStatus380() : base(380) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus400 : SetMMIStatus
	{
		public SetConstructionStatus400() : base(400) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus420 : SetMMIStatus
	{
		public SetConstructionStatus420() : base(420) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus440 : SetMMIStatus
	{
		public SetConstructionStatus440() : base(440) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus450 : SetMMIStatus
	{
		public SetConstructionStatus450() : base(450) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus460 : SetMMIStatus
	{
		public SetConstructionStatus460() : base(460) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus470 : SetMMIStatus
	{
		public SetConstructionStatus470() : base(470) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetConstructionStatus480 : SetMMIStatus
	{
		public SetConstructionStatus480() : base(480) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetOperationalStatus500 : SetMMIStatus
	{
		public SetOperationalStatus500() : base(500) { }
	}

	[Transaction(TransactionMode.Manual)]
	public class SetOperationalStatus520 : SetMMIStatus
	{
		public SetOperationalStatus520() : base(520) { }
	}
}
