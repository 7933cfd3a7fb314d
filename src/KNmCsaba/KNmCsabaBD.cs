/*
 * Exposes a WCF service to COM callers: AppServerClient implements a COM interface and
 * Midas.IAppServer, and forwards each call to the IAppServerWcf channel held in com. Set_Appserver
 * must run before any other call, because it builds that channel and stores the server and service
 * strings. ProgramLogin stores its input, so that InicializaServer can later rebuild the channel
 * and log in again with the same data. COM arguments arrive as object and are cast or wrapped into
 * object[] before forwarding, and failures come back as COMException. On a communication or
 * timeout failure, some methods reconnect and retry once, while others throw at once.
 */
using System;
using KactusDiscovery;
using System.Runtime.InteropServices;
using KNmCsabaBD.ServiceReference;
using System.ServiceModel;

namespace KNmCsabaBD
{
	#region Interfaz

	/// <summary>
	/// COM-facing contract for the non-IAppServer operations. The fixed Guid is the interface's COM
	/// identity, so changing it breaks clients built against the current one.
	/// </summary>
	[ComVisible(true)]
	[Guid("F93CEFEC-8A2A-4E0F-AED4-86E456F745EB")]
	public interface IAppServerClient
	{

		void Set_Appserver(string pStServidor, string pStServicio);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

		int Generic(object pDataIN, out object pDataOUT);

        DateTime BuscarFechaServidor();

		void ActualizarSalidas(string pStCodProg);

		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

		int GenerarRMT(object pDataIN);

		void AsignaEmpresa(object pDataIN);

		int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
		int CalcularBase(object pDataIn, out object pDataOut, out string pStError);

	}

	#endregion

	#region Clase
	/// <summary>
	/// AutoDual generates a dual class interface from the public members, so adding or reordering
	/// public members changes the layout early-bound COM clients depend on; the ProgId lets
	/// late-bound clients create the object by name.
	/// </summary>
	[ComVisible(true)]
	[Guid("B5DDE963-91B9-4F70-BD06-3A9A6BD62506")]
	[ProgId("KNmCsabaBD.KNmCsaba")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class AppServerClient : IAppServerClient, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Stays null until Set_Appserver runs, so a call made before then fails with a
        /// NullReferenceException, which the general catch turns into a COMException. Each
        /// reconnect replaces it.
        /// </summary>
        IAppServerWcf com = null;
        /// <summary>
        /// Login input kept by ProgramLogin and replayed by InicializaServer.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of a replayed login, since InicializaServer passes it as the out
        /// target.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text of a replayed login; it becomes the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Last server and service given to Set_Appserver, reused when reconnecting.
        /// </summary>
        private string g_servidor;
        private string g_servicio;
        /// <summary>
        /// Appended after the exception type name when a communication or timeout failure is
        /// reported instead of retried.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

		#region IAppServer

		/// <summary>
		/// A null result from the service is returned as DBNull.Value, which COM receives as a null
		/// variant. A communication failure or timeout reconnects and calls once more; if that
		/// second call throws, the exception leaves the catch block raw, not wrapped in a
		/// COMException.
		/// </summary>
		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			#region Función asignada

			//COMException
			try
			{
				object l_obj_Retorno;
				l_obj_Retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

				if (l_obj_Retorno == null)
				{
					return (System.DBNull.Value);
				}
				return (l_obj_Retorno);

			}
			catch (System.ServiceModel.FaultException ex)
			{
				// FaultException derives from CommunicationException, so this catch has to stay
				// above the next one. Otherwise a fault raised by the service would trigger a
				// reconnect instead of being reported.
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				object l_obj_Retorno2;
				l_obj_Retorno2 = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

				if (l_obj_Retorno2 == null)
				{
					return (System.DBNull.Value);
				}
				return (l_obj_Retorno2);
			}
			catch (TimeoutException)
			{
				InicializaServer();
				object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				if (result == null)
				{
					return (System.DBNull.Value);
				}
				return (result);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}

			#endregion
		}

        /// <summary>
        /// Reconnects and logs in again with the stored input. ProgramLogin returns 1 both on a
        /// rejected login and on an unreachable server, so either case ends here as a COMException
        /// carrying its text.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

		/// <summary>
		/// Normalizes the COM arguments before the call: a null CommandText becomes "". Params
		/// passes through as is when it is already an object[]; otherwise it goes into a
		/// one-element array. For example, DBNull becomes [""] and 5 becomes [5]. Communication
		/// failures and timeouts both reconnect and retry once.
		/// </summary>
		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			#region Función asignada

			if (CommandText == null)
			{
				CommandText = "";
			}

			if (Params is System.DBNull)
			{
				Params = "";
			}

			object[] pGobj;
			if (Params is object[] && !(Params is System.DBNull))
			{
				pGobj = (object[])Params;
			}
			else
			{
				pGobj = new object[1];
				pGobj[0] = Params;
			}

			//COMException
			try
			{

				object l_obj_Retorno;
				l_obj_Retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pGobj, ref OwnerData);
				// The caller gets an empty string back in Params, not the array the service may
				// have changed in pGobj.
				Params = "";
				return l_obj_Retorno;
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				object l_obj_Retorno2;
				l_obj_Retorno2 = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pGobj, ref OwnerData);
				Params = "";
				return l_obj_Retorno2;
			}
			catch (TimeoutException)
			{
				InicializaServer();
				object l_obj_Retorno2;
				l_obj_Retorno2 = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pGobj, ref OwnerData);
				Params = "";
				return l_obj_Retorno2;
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}
			#endregion
		}

		/// <summary>
		/// Any Data that is not DBNull is cast to object[]. This cast sits outside the try, so a
		/// non-array value escapes as a plain InvalidCastException. Only a communication failure is
		/// retried after reconnecting; a timeout is reported with the inactivity message.
		/// </summary>
		public object AS_DataRequest(string ProviderName, object Data)
		{
		#region Función asignada

		object[] pGobj;
		if (!(Data is System.DBNull))
		{
			pGobj = (object[])Data;
		}
		else
		{
			pGobj = new object[1];
			pGobj[0] = "";
		}

		//COMException
		try
		{
			return (com.AS_DataRequest(ProviderName, pGobj));
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			return (com.AS_DataRequest(ProviderName, pGobj));
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception t)
		{
			throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
		}
		#endregion
		}

		/// <summary>
		/// Follows the AS_DataRequest pattern: one retry after reconnecting on a communication
		/// failure, and the inactivity message on a timeout.
		/// </summary>
		public object AS_GetProviderNames()
		{
			#region Función asignada

			//COMException
			try
			{
				return (com.AS_GetProviderNames());
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				return (com.AS_GetProviderNames());
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}
			#endregion
		}

		/// <summary>
		/// OwnerData is passed by reference to both attempts, so a failed first call can leave it
		/// changed before the retry.
		/// </summary>
		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			#region Función asignada

			//COMException
			try
			{
				return (com.AS_GetParams(ProviderName, ref OwnerData));
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				return (com.AS_GetParams(ProviderName, ref OwnerData));
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}
			#endregion
		}

		/// <summary>
		/// Row goes to the service untouched. Retry rules match AS_GetParams.
		/// </summary>
		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			#region Función asignada

			//COMException
			try
			{
				return (com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData));
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				return (com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData));
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}
			#endregion
		}
	
		/// <summary>
		/// Never retries. A communication failure passes on its own message, while a timeout uses
		/// the inactivity message.
		/// </summary>
		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			#region Función asignada

			//COMException
			try
			{
				com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}
			#endregion
		}

		#endregion

		#region IAppServerClient

		/// <summary>
		/// The input is stored before the cast and the service call, so a later reconnect replays
		/// it even if this login failed. Communication failures and timeouts do not throw: they
		/// return 1 with the message in p_txtError and a boxed 0 in p_data_out. Other errors,
		/// including a non-array input, become a COMException carrying only the message text.
		/// </summary>
		public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
		{
			#region Función asignada

			try
			{
                g_data_in = p_data_in;
				//Inicio y Adiciona parámetros para ser usados por .NET
				object[] pNETobjec = (object[])p_data_in;

				//Envia información para validar el acceso
                object[] l_NETobj;
                int l_int_Retorno = com.ProgramLogin(pNETobjec, out l_NETobj, out p_txtError);
                p_data_out = l_NETobj;

                //Retorna información validación conexión y password y nombre del programador
                return l_int_Retorno;
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
            catch (System.ServiceModel.CommunicationException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (Exception t)
            {
                throw new System.Runtime.InteropServices.COMException(t.Message);
            }

			#endregion
		}

	
		/// <summary>
		/// DBNull input becomes the one-element array [""]. Any other value is cast outside the
		/// try, so a non-array value escapes as InvalidCastException. No failure is retried.
		/// </summary>
		public int Generic(object pDataIN, out object pDataOUT)
		{
			#region Función asignada

			//Inicio y Adiciona parámetros para ser usados por .NET
			object[] pNETobjec;
			if (pDataIN is System.DBNull)
			{
				pNETobjec = new object[1];
				pNETobjec[0] = "";

			}
			else
			{
				pNETobjec = (object[])pDataIN;
			}
			//COMException
			try
			{
				object[] pNETobjecOut;
				int l_int_Retorno = com.Generic(pNETobjec, out pNETobjecOut);
				pDataOUT = pNETobjecOut;

				return (l_int_Retorno);

			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + t.Message);
			}

			#endregion
		}

        /// <summary>
        /// From here on, messages put two spaces between the exception type name and the text; the
        /// IAppServer methods concatenate them directly.
        /// </summary>
        public DateTime BuscarFechaServidor()
		{
			#region Función asignada

			//COMException
			try
			{
				return com.BuscarFechaServidor();
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}

		/// <summary>
		/// The program code goes to the service unchanged. No failure is retried.
		/// </summary>
		public void ActualizarSalidas(string pStCodProg)
		{
			#region Función asignada

			//COMException
			try
			{
				com.ActualizarSalidas(pStCodProg);
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}

		/// <summary>
		/// The cast sits inside the try, so a non-array pArrPrograma is reported as a COMException
		/// naming InvalidCastException.
		/// </summary>
		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
		{
			#region Función asignada

			//COMException
			try
			{
				//Inicio y Adiciona parámetros para ser usados por .NET
				object[] pArrayNETPrograma;
				pArrayNETPrograma = (object[])pArrPrograma;
				object[] pNETobjecOut;

				com.BuscarPathProgramaArreglo(pArrayNETPrograma, pStParams, pStTipUsua, pStCodUsua, out pNETobjecOut);
				pDataOUT = pNETobjecOut;
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}

		/// <summary>
		/// Returns the service's integer result directly; a non-array input fails inside the try
		/// like in BuscarPathProgramaArreglo.
		/// </summary>
		public int GenerarRMT(object pDataIN)
		{
			#region Función asignada

			//COMException
			try
			{
				//Inicio y Adiciona parámetros para ser usados por .NET
				object[] pNETobjec;
				pNETobjec = (object[])pDataIN;

				int l_int_Retorno = com.GenerarRMT(pNETobjec);
				return (l_int_Retorno);
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}

		/// <summary>
		/// Same cast and error handling as GenerarRMT, with no result.
		/// </summary>
		public void AsignaEmpresa(object pDataIN)
		{
			#region Función asignada

			//COMException
			try
			{
				//Inicio y Adiciona parámetros para ser usados por .NET
				object[] pNETobjec;
				pNETobjec = (object[])pDataIN;

				com.AsignaEmpresa(pNETobjec);
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (TimeoutException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}


		/// <summary>
		/// Communication failures and timeouts reconnect and run the statement once more. That
		/// second run can repeat any effect the first attempt had on the server before failing.
		/// </summary>
		public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
		{
			#region Función asignada

			//COMException
			try
			{
				//Inicio y Adiciona parámetros para ser usados por .NET
				object[] pNETobjec;
				pNETobjec = (object[])pDataIN;

				object[] l_NETObject;
				int l_int_Retorno = com.EjecutarSQL(pNETobjec, out l_NETObject, out pStError);
				pDataOUT = l_NETObject;

				return (l_int_Retorno);
			}
			catch (System.ServiceModel.FaultException ex)
			{
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
			catch (System.ServiceModel.CommunicationException)
			{
                InicializaServer();
                // Locals declared in the try are out of scope here, so the cast and call are
                // written again.
                object[] pNETobjec;
                pNETobjec = (object[])pDataIN;

                object[] l_NETObject;
                int l_int_Retorno = com.EjecutarSQL(pNETobjec, out l_NETObject, out pStError);
                pDataOUT = l_NETObject;

                return (l_int_Retorno);
			}
			catch (TimeoutException)
			{
                InicializaServer();
                object[] pNETobjec;
                pNETobjec = (object[])pDataIN;

                object[] l_NETObject;
                int l_int_Retorno = com.EjecutarSQL(pNETobjec, out l_NETObject, out pStError);
                pDataOUT = l_NETObject;

                return (l_int_Retorno);
			}
			catch (Exception t)
			{
				throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
			}

			#endregion
		}

		/// <summary>
		/// Saves both strings before building the channel, so that InicializaServer reconnects to
		/// the same endpoint. The new channel from ServiceWrapper replaces any previous one in com.
		/// </summary>
		public void Set_Appserver(string pStServidor, string pStServicio)
		{
			#region Función asignada

            g_servidor = pStServidor;
            g_servicio = pStServicio;

            com = new ServiceWrapper<IAppServerWcf>(pStServidor, pStServicio).Channel;

			#endregion
		}

		/// <summary>
		/// Same shape as EjecutarSQL, except that no failure is retried.
		/// </summary>
		public int CalcularBase(object pDataIn, out object pDataOut, out string pStError)
		{
			#region Función asignada
      	          	       
      	       //COMException
            try
            {
                //Inicio y Adiciona parámetros para ser usados por .NET
                object[] pNETobjec;
                pNETobjec = (object[]) pDataIn;

                object[] l_NETObject;
                int l_int_Retorno = com.CalcularBase(pNETobjec, out l_NETObject, out pStError);
                pDataOut = l_NETObject;

                return (l_int_Retorno);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception t)
            {
                throw new System.Runtime.InteropServices.COMException(t.GetType().FullName + "  " + t.Message);
            }

			#endregion
		}
		#endregion


  	 #region Funciones
     private void OnChannelFaulted(object sender, EventArgs e)
      {

      }

  	 
      /// <summary>
      /// The channel is cast to IClientChannel to reach its state. A faulted channel is aborted
      /// because Close on a faulted channel throws; in any other state it is closed normally.
      /// </summary>
      public void Dispose()
      {
          if (com != null)
          {
              IClientChannel channel = (IClientChannel)com;
              if (channel.State == CommunicationState.Faulted)
              {
                  channel.Abort();
              }
              else
              {
                  channel.Close();
              }
          }
      }
   	 #endregion
  }
  #endregion
}
