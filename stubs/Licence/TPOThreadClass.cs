// Stand-in for the licence COM object (AdxTPOThread.TPOThreadClass): the members the add-in's licence
// code calls. It ALWAYS REFUSES: the product is never registered and never activated, no trial days
// are left, and every activation attempt fails. It holds no keys and makes none.
namespace AdxTPOThread
{
	public class TPOThreadClass
	{
		/// <summary>Registered: never.</summary>
		public bool Property3
		{
			get { return false; }
		}

		/// <summary>Activated: never.</summary>
		public bool Property4
		{
			get { return false; }
		}

		/// <summary>The licence's registration record: there is none.</summary>
		public string Property5
		{
			get { return string.Empty; }
		}

		/// <summary>The licence's data text: there is none.</summary>
		public string Property6
		{
			get { return string.Empty; }
		}

		/// <summary>Trial days left: none.</summary>
		public int Property7
		{
			get { return 0; }
		}

		/// <summary>Opens the licence of the named product; nothing is stored, so nothing is found.</summary>
		public void Method1(string productName, string productKey)
		{
		}

		/// <summary>Activation with the code the user entered: always refused.</summary>
		public bool Method2(string activationCode)
		{
			return false;
		}

		/// <summary>Closes the licence; nothing is open.</summary>
		public void Method3()
		{
		}

		/// <summary>The licence's string with the given id: it has none.</summary>
		public void Method5(string id, out object value)
		{
			value = string.Empty;
		}
	}
}
