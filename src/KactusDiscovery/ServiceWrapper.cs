/*
 * Gives callers a typed client proxy for contract T, created once in the constructor; Channel is
 * set nowhere else.
 */
using System.ServiceModel;

namespace KactusDiscovery
{
	#region Clase

	// Canal WCF net.tcp sin seguridad hacia net.tcp://{server}/{service}
	public class ServiceWrapper<T>
	{
		public T Channel { get; private set; }

		public ServiceWrapper(string server, string service)
		{
			ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + server + "/" + service));
			Channel = factory.CreateChannel();
		}
	}

	#endregion
}
