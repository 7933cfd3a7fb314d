// Stand-in for the Kactus application server: a plain net.tcp listener (.NET Message Framing, duplex
// session, binary session encoding, no security) that serves the contract IAppServerWcf with Servicio.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using KNmCsabaBD.ServiceReference;

namespace AppServer
{
	public class Servidor
	{
		const string Ns = "http://kactus";
		readonly TcpListener escucha;
		readonly int segundosInactividad;
		public readonly TextWriter Salida;
		public readonly ConcurrentDictionary<string, object> Proveedores = new ConcurrentDictionary<string, object>();
		public readonly ConcurrentDictionary<string, object> Parametros = new ConcurrentDictionary<string, object>();

		public Servidor(int puerto, int segundosInactividad, TextWriter salida)
		{
			escucha = new TcpListener(IPAddress.Loopback, puerto);
			this.segundosInactividad = segundosInactividad;
			Salida = TextWriter.Synchronized(salida);
		}

		public int Puerto => ((IPEndPoint)escucha.LocalEndpoint).Port;

		#region Conexiones

		public void Iniciar()
		{
			escucha.Start();
			new Thread(Aceptar) { IsBackground = true }.Start();
		}

		public void Detener()
		{
			escucha.Stop();
		}

		void Aceptar()
		{
			try
			{
				while (true)
				{
					TcpClient cliente = escucha.AcceptTcpClient();
					new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
				// Detener
			}
		}

		// Una conexión es una sesión, con su propia instancia de Servicio
		void Atender(TcpClient cliente)
		{
			using (cliente)
			{
				cliente.NoDelay = true;
				cliente.ReceiveTimeout = segundosInactividad * 1000;
				NetworkStream red = cliente.GetStream();
				BinaryReader lector = new BinaryReader(red);
				BinaryWriter escritor = new BinaryWriter(red);
				MessageEncoder codificador = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
				BufferManager buffers = BufferManager.CreateBufferManager(0, int.MaxValue);
				Servicio servicio = new Servicio(this);
				try
				{
					while (true)
					{
						switch (lector.ReadByte())
						{
							// All four preamble records are read and their values dropped, so any
							// version, mode, via or encoding is accepted, whereas a WCF net.tcp
							// listener checks them and can answer with a fault record.
							case 0x00: // versión
								lector.ReadBytes(2);
								break;
							case 0x01: // modo
							case 0x03: // codificación
								lector.ReadByte();
								break;
							case 0x02: // via
								lector.ReadString();
								break;
							case 0x0C: // fin del preámbulo
								escritor.Write((byte)0x0B);
								break;
							case 0x06: // mensaje
								int largo = lector.Read7BitEncodedInt();
								byte[] datos = buffers.TakeBuffer(largo);
								red.ReadExactly(datos, 0, largo);
								Message respuesta = Despachar(servicio, codificador.ReadMessage(new ArraySegment<byte>(datos, 0, largo), buffers, codificador.ContentType));
								ArraySegment<byte> salida = codificador.WriteMessage(respuesta, int.MaxValue, buffers);
								escritor.Write((byte)0x06);
								escritor.Write7BitEncodedInt(salida.Count);
								escritor.Write(salida.Array, salida.Offset, salida.Count);
								buffers.ReturnBuffer(salida.Array);
								break;
							default: // 0x07 fin
								escritor.Write((byte)0x07);
								return;
						}
					}
				}
				catch (IOException)
				{
					// Cliente desconectado o tiempo de inactividad superado
				}
			}
		}

		#endregion

		#region Despacho

		Message Despachar(Servicio servicio, Message pedido)
		{
			// An action the contract does not declare makes First throw InvalidOperationException
			// here, whereas a WCF service answers such a message with an ActionNotSupported fault.
			MethodInfo metodo = typeof(IAppServerWcf).GetMethods().First(m => m.GetCustomAttribute<OperationContractAttribute>().Action == pedido.Headers.Action);
			Message respuesta;
			try
			{
				if (metodo.Name != nameof(IAppServerWcf.ProgramLogin) && servicio.Usuario == null)
				{
					throw new FaultException("Debe ingresar al programa");
				}
				ParameterInfo[] parametros = metodo.GetParameters();
				object[] valores = new object[parametros.Length];
				XmlDictionaryReader cuerpo = pedido.GetReaderAtBodyContents();
				cuerpo.ReadStartElement(metodo.Name, Ns);
				foreach (ParameterInfo p in parametros.Where(p => !p.IsOut))
				{
					valores[p.Position] = Serializador(p.ParameterType, p.Name).ReadObject(cuerpo);
				}
				object resultado = metodo.Invoke(servicio, BindingFlags.DoNotWrapExceptions, null, valores, null);

				MemoryStream xml = new MemoryStream();
				using (XmlDictionaryWriter escritor = XmlDictionaryWriter.CreateTextWriter(xml))
				{
					escritor.WriteStartElement(metodo.Name + "Response", Ns);
					if (metodo.ReturnType != typeof(void))
					{
						Serializador(metodo.ReturnType, metodo.Name + "Result").WriteObject(escritor, resultado);
					}
					foreach (ParameterInfo p in parametros.Where(p => p.ParameterType.IsByRef))
					{
						Serializador(p.ParameterType, p.Name).WriteObject(escritor, valores[p.Position]);
					}
					escritor.WriteEndElement();
				}
				respuesta = Message.CreateMessage(pedido.Version, metodo.GetCustomAttribute<OperationContractAttribute>().ReplyAction, XmlDictionaryReader.CreateTextReader(xml.ToArray(), XmlDictionaryReaderQuotas.Max));
			}
			catch (FaultException e)
			{
				respuesta = Message.CreateMessage(pedido.Version, e.Code, e.Message, "http://www.w3.org/2005/08/addressing/soap/fault");
			}
			respuesta.Headers.RelatesTo = pedido.Headers.MessageId;
			return respuesta;
		}

		static DataContractSerializer Serializador(Type tipo, string nombre)
		{
			return new DataContractSerializer(tipo.IsByRef ? tipo.GetElementType() : tipo, nombre, Ns, new[] { typeof(object[]) });
		}

		#endregion
	}
}
