using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace MaterialSkin.Service
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace = "urn:WSDL", ConfigurationName = "WSDLPortType")]
	public interface WSDLPortType
	{
		[OperationContract(Action = "urn:WSDL#Add", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		AddResponse Add(AddRequest request);

		[OperationContract(Action = "urn:WSDL#HelloWorld", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		HelloWorldResponse HelloWorld(HelloWorldRequest request);

		[OperationContract(Action = "urn:WSDL#Version", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		VersionResponse Version(VersionRequest request);

		[OperationContract(Action = "urn:WSDL#Downlaod", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		DownlaodResponse Downlaod(DownlaodRequest request);

		[OperationContract(Action = "urn:WSDL#Gather", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		GatherResponse Gather(GatherRequest request);

		[OperationContract(Action = "urn:WSDL#Start", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		StartResponse Start(StartRequest request);

		[OperationContract(Action = "urn:WSDL#Tpl", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		TplResponse Tpl(TplRequest request);

		[OperationContract(Action = "urn:WSDL#Keywords", ReplyAction = "*")]
		[XmlSerializerFormat(Style = OperationFormatStyle.Rpc, SupportFaults = true, Use = OperationFormatUse.Encoded)]
		KeywordsResponse Keywords(KeywordsRequest request);
	}

	[MessageContract(WrapperName = "Add", WrapperNamespace = "", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[DebuggerStepThrough]
	public class AddRequest
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string a;

		[MessageBodyMember(Namespace = "", Order = 1)]
		public string b;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AddRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AddRequest(string a, string b)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.a = a;
			this.b = b;
		}
	}

	[MessageContract(WrapperName = "AddResponse", WrapperNamespace = "", IsWrapped = true)]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class AddResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AddResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AddResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[DebuggerStepThrough]
	[MessageContract(WrapperName = "HelloWorld", WrapperNamespace = "", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class HelloWorldRequest
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string user;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelloWorldRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelloWorldRequest(string user)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.user = user;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "HelloWorldResponse", WrapperNamespace = "", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class HelloWorldResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelloWorldResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelloWorldResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "Version", WrapperNamespace = "", IsWrapped = true)]
	public class VersionRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VersionRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "VersionResponse", WrapperNamespace = "", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class VersionResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public VersionResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public VersionResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[MessageContract(WrapperName = "Downlaod", WrapperNamespace = "", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	public class DownlaodRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DownlaodRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "DownlaodResponse", WrapperNamespace = "", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class DownlaodResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DownlaodResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DownlaodResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "Gather", WrapperNamespace = "", IsWrapped = true)]
	public class GatherRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GatherRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "GatherResponse", WrapperNamespace = "", IsWrapped = true)]
	public class GatherResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GatherResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GatherResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[DebuggerStepThrough]
	[MessageContract(WrapperName = "Start", WrapperNamespace = "", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class StartRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "StartResponse", WrapperNamespace = "", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class StartResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "Tpl", WrapperNamespace = "", IsWrapped = true)]
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class TplRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TplRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "TplResponse", WrapperNamespace = "", IsWrapped = true)]
	public class TplResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TplResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TplResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "Keywords", WrapperNamespace = "", IsWrapped = true)]
	public class KeywordsRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeywordsRequest()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "KeywordsResponse", WrapperNamespace = "", IsWrapped = true)]
	public class KeywordsResponse
	{
		[MessageBodyMember(Namespace = "", Order = 0)]
		public string @return;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeywordsResponse()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeywordsResponse(string @return)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
			this.@return = @return;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class WSDLPortTypeClient : ClientBase<WSDLPortType>, WSDLPortType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WSDLPortTypeClient()
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WSDLPortTypeClient(string endpointConfigurationName) : base(endpointConfigurationName)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WSDLPortTypeClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WSDLPortTypeClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WSDLPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
			hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		AddResponse WSDLPortType.Add(AddRequest request)
		{
			return base.Channel.Add(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Add(string a, string b)
		{
			return ((WSDLPortType)this).Add(new AddRequest
			{
				a = a,
				b = b
			}).@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		HelloWorldResponse WSDLPortType.HelloWorld(HelloWorldRequest request)
		{
			return base.Channel.HelloWorld(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string HelloWorld(string user)
		{
			return ((WSDLPortType)this).HelloWorld(new HelloWorldRequest
			{
				user = user
			}).@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		VersionResponse WSDLPortType.Version(VersionRequest request)
		{
			return base.Channel.Version(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Version()
		{
			return ((WSDLPortType)this).Version(new VersionRequest()).@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		DownlaodResponse WSDLPortType.Downlaod(DownlaodRequest request)
		{
			return base.Channel.Downlaod(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Downlaod()
		{
			return ((WSDLPortType)this).Downlaod(new DownlaodRequest()).@return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GatherResponse WSDLPortType.Gather(GatherRequest request)
		{
			return base.Channel.Gather(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Gather()
		{
			return ((WSDLPortType)this).Gather(new GatherRequest()).@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		StartResponse WSDLPortType.Start(StartRequest request)
		{
			return base.Channel.Start(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Start()
		{
			return ((WSDLPortType)this).Start(new StartRequest()).@return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		TplResponse WSDLPortType.Tpl(TplRequest request)
		{
			return base.Channel.Tpl(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Tpl()
		{
			return ((WSDLPortType)this).Tpl(new TplRequest()).@return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		KeywordsResponse WSDLPortType.Keywords(KeywordsRequest request)
		{
			return base.Channel.Keywords(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Keywords()
		{
			return ((WSDLPortType)this).Keywords(new KeywordsRequest()).@return;
		}
	}
}
