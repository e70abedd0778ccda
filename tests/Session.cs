using System;
using System.Configuration;
using MINONO.Shared;
using Xunit;

// The screens share the program's static state and the database: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Signs in as the start does, with the settings of App.config.</summary>
	static class Session
	{
		public static bool SignIn(Minono.SystemCode system)
		{
			return Minono.Initialize(system, Environment.MachineName, ConfigurationManager.AppSettings["server"],
				ConfigurationManager.AppSettings["initialCatalog"], ConfigurationManager.AppSettings["uid"],
				ConfigurationManager.AppSettings["pwd"], Program.OpenForm);
		}
	}
}
