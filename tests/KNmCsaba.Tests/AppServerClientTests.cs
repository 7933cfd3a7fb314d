/*
 * Runs AppServerClient against a Servidor started in the same process on loopback, and checks each
 * call by what the stub echoes, stores or writes. xUnit builds a new instance for each test, so
 * every test gets its own server, provider and parameter stores and output writer, and Dispose
 * stops that server. Conectar logs in as ana unless told not to, because the server answers every
 * call except ProgramLogin with a fault until a login succeeds on that connection. Server faults,
 * a stopped server and a closed channel are checked to reach the caller as COMException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using AppServer;
using KNmCsabaBD;
using Xunit;

namespace KNmCsaba.Tests
{
	// Cada prueba usa AppServerClient contra el servidor de stubs/AppServer en un puerto libre
	public class AppServerClientTests : IDisposable
	{
		/// <summary>
		/// Every Servidor this instance starts writes here, so an assertion on it sees the lines of
		/// all of them; Servidor wraps it in TextWriter.Synchronized because each session writes
		/// from its own thread.
		/// </summary>
		readonly StringWriter salida = new StringWriter();
		readonly Servidor servidor;

		public AppServerClientTests()
		{
			// 600 idle seconds keeps every connection open for the length of a test; SesionPerdida
			// starts a second server with 1 second to force timeouts.
			servidor = Iniciar(600);
		}

		public void Dispose()
		{
			servidor.Detener();
		}

		Servidor Iniciar(int segundosInactividad)
		{
			// Port 0 lets the operating system pick a free port, and Puerto reads the bound one
			// back once Iniciar has started the listener.
			Servidor nuevo = new Servidor(0, segundosInactividad, salida);
			nuevo.Iniciar();
			return nuevo;
		}

		/// <summary>
		/// The password is non-empty so the stub accepts it; ingresar false leaves the connection
		/// without a user, for tests of the login itself or of the refusal.
		/// </summary>
		static AppServerClient Conectar(Servidor destino, bool ingresar = true)
		{
			AppServerClient cliente = new AppServerClient();
			cliente.Set_Appserver("localhost:" + destino.Puerto, "KNmCsabaWCF");
			if (ingresar)
			{
				Assert.Equal(0, cliente.ProgramLogin(new object[] { "ana", "clave" }, out _, out string error));
				Assert.Equal("", error);
			}
			return cliente;
		}

		#region Sesión

		[Fact]
		public void ProgramLogin_IngresaRechazaYReportaFallaDeComunicacion()
		{
			AppServerClient cliente = Conectar(servidor, false);
			Assert.Equal(0, cliente.ProgramLogin(new object[] { "ana", "clave" }, out object datos, out string error));
			Assert.Equal(new object[] { "ana" }, datos);
			// An empty password is refused with code 1; the earlier successful login stays in
			// force, since the stub sets Usuario only on success.
			Assert.Equal(1, cliente.ProgramLogin(new object[] { "ana", "" }, out datos, out error));
			Assert.Equal("Usuario o clave no válidos", error);

			// Once the listener is stopped a new client cannot connect: ProgramLogin reports this
			// as code 1 with a non-empty error instead of throwing, while other calls throw
			// COMException.
			servidor.Detener();
			AppServerClient sinServidor = Conectar(servidor, false);
			Assert.Equal(1, sinServidor.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
			Assert.NotEmpty(error);
			Assert.Contains("localhost:" + servidor.Puerto, Assert.Throws<COMException>(() => sinServidor.AS_GetProviderNames()).Message);
		}

		[Fact]
		public void FallasDelServidor_LleganComoCOMException()
		{
			AppServerClient cliente = Conectar(servidor, false);
			// Nothing has logged in on this connection, so Despachar turns the call into a fault
			// before Servicio is reached.
			Assert.Contains("Debe ingresar al programa", Assert.Throws<COMException>(() => cliente.AS_GetProviderNames()).Message);

			cliente = Conectar(servidor);
			object parametros = DBNull.Value, ownerData = null;
			// No AS_ApplyUpdates ever wrote this provider, so the stub throws FaultException and
			// its text arrives inside the COMException message.
			COMException error = Assert.Throws<COMException>(() => cliente.AS_GetRecords("noexiste", -1, out _, 0, "", ref parametros, ref ownerData));
			Assert.Contains("Proveedor no existe: noexiste", error.Message);
		}

		[Fact]
		public void SesionPerdida_SeReconectaDondeElCodigoLoPrevé()
		{
			Servidor corto = Iniciar(1);
			AppServerClient nombres = Conectar(corto), sql = Conectar(corto), generico = Conectar(corto);
			object ownerData = null;
			nombres.AS_ApplyUpdates("clientes", new object[] { "Ana" }, 0, out _, ref ownerData);
			// 2.5 seconds passes the 1-second ReceiveTimeout, so the server's read on each of the
			// three connections fails with IOException and it closes them.
			Thread.Sleep(2500);

			// This succeeds only if the client opens a new connection and logs in again, because
			// each new connection starts without a user. The provider written before the pause is
			// still listed because Proveedores belongs to Servidor, not to the closed session.
			Assert.Equal(new object[] { "clientes" }, nombres.AS_GetProviderNames());
			Assert.Equal(2, sql.EjecutarSQL(new object[] { "SELECT", 1 }, out object datos, out _));
			Assert.Equal(new object[] { "SELECT", 1 }, datos);
			// Generic, unlike the two calls above, is not retried, and the idle-timeout message
			// reaches the caller.
			Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => generico.Generic(new object[] { 1 }, out _)).Message);
			corto.Detener();
		}

		[Fact]
		public void Dispose_CierraElCanal()
		{
			AppServerClient cliente = Conectar(servidor);
			// After Dispose every call fails with COMException rather than opening a new
			// connection.
			cliente.Dispose();
			Assert.Throws<COMException>(() => cliente.AS_GetProviderNames());
		}

		#endregion

		#region IAppServer

		[Fact]
		public void AS_ApplyUpdates_GuardaLosRegistrosQueLeeAS_GetRecords()
		{
			AppServerClient cliente = Conectar(servidor);
			object ownerData = null, parametros = DBNull.Value;
			// The stub returns null, which reaches the caller as DBNull.Value.
			Assert.Equal(DBNull.Value, cliente.AS_ApplyUpdates("clientes", new object[] { "Ana", "Luis", 3 }, 0, out int errores, ref ownerData));
			Assert.Equal(0, errores);

			Assert.Equal(new object[] { "Ana", "Luis", 3 }, cliente.AS_GetRecords("clientes", -1, out int cuantos, 0, "", ref parametros, ref ownerData));
			Assert.Equal(3, cuantos);
			// Count 2 keeps the first two of the three stored records, while -1 above left the
			// list whole.
			Assert.Equal(new object[] { "Ana", "Luis" }, cliente.AS_GetRecords("clientes", 2, out cuantos, 0, "", ref parametros, ref ownerData));
			Assert.Equal(2, cuantos);
		}

		[Fact]
		public void AS_GetRecords_EnviaLosParametrosComoArreglo()
		{
			AppServerClient cliente = Conectar(servidor);
			object ownerData = null;
			cliente.AS_ApplyUpdates("clientes", new object[] { "Ana", "Luis" }, 0, out _, ref ownerData);

			// Each pair is what the caller passes as Params and what the server receives:
			// DBNull.Value arrives as a one-element array holding an empty string, a single value
			// as a one-element array, and an array unchanged. The stub copies Params into
			// OwnerData so the test can see it, and parametros comes back as an empty string.
			foreach ((object enviado, object[] esperado) in new[] { (DBNull.Value, new object[] { "" }), ((object)"x", new object[] { "x" }), (new object[] { "a", 1 }, new object[] { "a", 1 }) })
			{
				object parametros = enviado;
				cliente.AS_GetRecords("clientes", -1, out _, 0, null, ref parametros, ref ownerData);
				Assert.Equal(esperado, ownerData);
				Assert.Equal("", parametros);
			}
		}

		[Fact]
		public void AS_GetProviderNames_ListaLosProveedores()
		{
			AppServerClient cliente = Conectar(servidor);
			object ownerData = null;
			cliente.AS_ApplyUpdates("clientes", new object[] { "Ana" }, 0, out _, ref ownerData);
			cliente.AS_ApplyUpdates("empleados", new object[] { "Luis" }, 0, out _, ref ownerData);
			object[] nombres = (object[])cliente.AS_GetProviderNames();
			// The stub lists ConcurrentDictionary keys, whose order is not defined, so the names
			// are sorted before comparing.
			Array.Sort(nombres);
			Assert.Equal(new object[] { "clientes", "empleados" }, nombres);
		}

		[Fact]
		public void AS_Execute_GuardaLosParametrosQueDaAS_GetParams()
		{
			AppServerClient cliente = Conectar(servidor);
			object parametros = new object[] { "a", 1 }, ownerData = null;
			cliente.AS_Execute("clientes", "UPDATE clientes", ref parametros, ref ownerData);
			// The stub returns CommandText through OwnerData and keeps Params under the provider
			// name, which is what AS_GetParams then returns.
			Assert.Equal("UPDATE clientes", ownerData);
			Assert.Equal(new object[] { "a", 1 }, cliente.AS_GetParams("clientes", ref ownerData));
		}

		[Fact]
		public void AS_RowRequestYAS_DataRequest_DevuelvenLoEnviado()
		{
			AppServerClient cliente = Conectar(servidor);
			object ownerData = null;
			Assert.Equal(new object[] { "fila", 2 }, cliente.AS_RowRequest("clientes", new object[] { "fila", 2 }, 5, ref ownerData));
			// The stub returns RequestType through OwnerData, so 5 comes back here.
			Assert.Equal(5, ownerData);
			Assert.Equal(new object[] { "dato", 3 }, cliente.AS_DataRequest("clientes", new object[] { "dato", 3 }));
			// DBNull.Value as Data arrives as a one-element array holding an empty string, as it
			// does for Params.
			Assert.Equal(new object[] { "" }, cliente.AS_DataRequest("clientes", DBNull.Value));
		}

		#endregion

		#region IAppServerClient

		[Fact]
		public void GenericEjecutarSQLCalcularBaseYGenerarRMT_DevuelvenDatosYCantidades()
		{
			AppServerClient cliente = Conectar(servidor);
			object[] entrada = { "a", 1, 2.5 };
			Assert.Equal(3, cliente.Generic(entrada, out object datos));
			Assert.Equal(entrada, datos);
			// DBNull.Value counts as 1 because it reaches the server as a one-element array
			// holding an empty string.
			Assert.Equal(1, cliente.Generic(DBNull.Value, out datos));
			Assert.Equal(new object[] { "" }, datos);
			Assert.Equal(3, cliente.EjecutarSQL(entrada, out datos, out string error));
			Assert.Equal(entrada, datos);
			Assert.Equal(3, cliente.CalcularBase(entrada, out datos, out error));
			Assert.Equal(entrada, datos);
			Assert.Equal(3, cliente.GenerarRMT(entrada));
		}

		[Fact]
		public void BuscarPathProgramaArregloYBuscarFechaServidor()
		{
			AppServerClient cliente = Conectar(servidor);
			cliente.BuscarPathProgramaArreglo(new object[] { "nomina", "contab" }, "-a", "U", "01", out object rutas);
			Assert.Equal(new object[] { "nomina.exe -a", "contab.exe -a" }, rutas);
			// Client and server share the machine, so the server clock is checked only to within a
			// minute either way.
			Assert.InRange(cliente.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}

		[Fact]
		public void AsignaEmpresaYActualizarSalidas_LleganAlServidor()
		{
			AppServerClient cliente = Conectar(servidor);
			cliente.AsignaEmpresa(new object[] { "EMP01", "x" });
			cliente.ActualizarSalidas("NOM001");
			// AsignaEmpresa writes only the first element of its array, and ActualizarSalidas
			// appends the user logged in on that connection, here ana.
			Assert.Equal("empresa EMP01" + Environment.NewLine + "salida NOM001 ana" + Environment.NewLine, salida.ToString());
		}

		#endregion
	}
}
