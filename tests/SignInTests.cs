/*
 * Signs in to FALCOERP with the App.config settings and checks the globals that sign-in fills,
 * from the user name (the upper-cased account) to the default company, plant, module, type and
 * status.
 */
using System;
using MINONO.Shared;
using Xunit;

namespace Tests
{
	public class SignInTests
	{
		[Fact]
		public void SignIn_LoadsTheUserSystemAndDefaults()
		{
			Assert.True(Session.SignIn(Minono.SystemCode.FALCOERP));
			Assert.Equal(Environment.UserName.ToUpper(), Minono.g_strUserName);
			Assert.Equal("FALCO ERP", Minono.g_strApplicationName);
			Assert.True(Minono.g_blnAccessByPlant);
			Assert.Equal("SYS", Minono.g_SYSCode);
			Assert.Equal("C01", Minono.g_strCompanyCodeSelected);
			Assert.Equal("P01", Minono.g_strPlantNameSelected);
			Assert.Equal("ADM", Minono.g_strModuleSelected);
			Assert.Equal("S", Minono.g_strUserType);
			Assert.Equal("LOGGED IN", Minono.g_strUserLoggedInStatus);
		}
	}
}
