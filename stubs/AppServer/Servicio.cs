// Stand-in for the Kactus application server: one session's service. Every answer is computed from
// what the caller sent; the providers' records and params are kept in memory by the Servidor.
using System;
using System.Linq;
using System.ServiceModel;
using KNmCsabaBD.ServiceReference;

namespace AppServer
{
	public class Servicio : IAppServerWcf
	{
		readonly Servidor servidor;

		public Servicio(Servidor servidor)
		{
			this.servidor = servidor;
		}

		public string Usuario { get; private set; }

		#region IAppServer

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			servidor.Proveedores[ProviderName] = Delta;
			ErrorCount = 0;
			return null;
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
		{
			if (!servidor.Proveedores.TryGetValue(ProviderName, out object registros))
			{
				throw new FaultException("Proveedor no existe: " + ProviderName);
			}
			if (registros is object[] arreglo && Count >= 0)
			{
				registros = arreglo.Take(Count).ToArray();
			}
			RecsOut = registros is object[] lista ? lista.Length : 1;
			OwnerData = Params;
			return registros;
		}

		public object AS_DataRequest(string ProviderName, object[] Data)
		{
			return Data;
		}

		public object AS_GetProviderNames()
		{
			return servidor.Proveedores.Keys.ToArray<object>();
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			return servidor.Parametros.TryGetValue(ProviderName, out object parametros) ? parametros : null;
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			OwnerData = RequestType;
			return Row;
		}

		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			servidor.Parametros[ProviderName] = Params;
			OwnerData = CommandText;
		}

		#endregion

		#region IAppServerClient

		public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			if (pDataIN.Length < 2 || string.IsNullOrEmpty(pDataIN[1] as string))
			{
				pDataOUT = new object[0];
				pStError = "Usuario o clave no válidos";
				return 1;
			}
			Usuario = pDataIN[0] as string;
			pDataOUT = new object[] { Usuario };
			pStError = "";
			return 0;
		}

		public int Generic(object[] pDataIN, out object[] pDataOUT)
		{
			pDataOUT = pDataIN;
			return pDataIN.Length;
		}

		public DateTime BuscarFechaServidor()
		{
			return DateTime.Now;
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			servidor.Salida.WriteLine("salida " + pStCodProg + " " + Usuario);
		}

		public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
		{
			pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe " + pStParams)).ToArray();
		}

		public int GenerarRMT(object[] pDataIN)
		{
			return pDataIN.Length;
		}

		public void AsignaEmpresa(object[] pDataIN)
		{
			servidor.Salida.WriteLine("empresa " + pDataIN[0]);
		}

		public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			pStError = "";
			return Generic(pDataIN, out pDataOUT);
		}

		public int CalcularBase(object[] pDataIn, out object[] pDataOut, out string pStError)
		{
			pStError = "";
			return Generic(pDataIn, out pDataOut);
		}

		#endregion
	}
}
