// Plays the Delphi MIDAS program that uses KNmCsabaBD.KNmCsaba through COM:
// dotnet run --project examples/ComCaller -- localhost:<port> <user> <password>
using System;
using KNmCsabaBD;

// Logs in to the server named by the first argument with the user and password from the next two.
// On success it stores three names as the clientes provider's records, reads them back and prints
// them with the provider names, the server date and the answer to an SQL call.
AppServerClient cliente = new AppServerClient();
cliente.Set_Appserver(args[0], "KNmCsabaWCF");
int resultado = cliente.ProgramLogin(new object[] { args[1], args[2] }, out object datos, out string error);
Console.WriteLine("ProgramLogin: " + resultado + " " + error);
// ProgramLogin gives 1 for a refused login, and the program then ends with exit code 1 before
// making any other call.
if (resultado == 1)
{
	return 1;
}

object ownerData = null;
cliente.AS_ApplyUpdates("clientes", new object[] { "Ana", "Luis", "Eva" }, 0, out int errores, ref ownerData);
object parametros = DBNull.Value;
object registros = cliente.AS_GetRecords("clientes", -1, out int cuantos, 0, null, ref parametros, ref ownerData);
Console.WriteLine("AS_GetRecords: " + cuantos + " registros: " + string.Join(", ", (object[])registros));
Console.WriteLine("AS_GetProviderNames: " + string.Join(", ", (object[])cliente.AS_GetProviderNames()));
Console.WriteLine("BuscarFechaServidor: " + cliente.BuscarFechaServidor());
cliente.EjecutarSQL(new object[] { "SELECT * FROM clientes" }, out object salida, out error);
Console.WriteLine("EjecutarSQL: " + string.Join(", ", (object[])salida));
cliente.Dispose();
return 0;
