namespace PromoStandards.InventoryService.Contract.v1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using WCF = System.ServiceModel;
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public enum GetOrderShipmentNotificationRequestQueryType {
        
        [XmlEnum("1")]
        Item1,
        
        [XmlEnum("2")]
        Item2,
        
        [XmlEnum("3")]
        Item3,
        
        [XmlEnum("4")]
        Item4,
    }
    
    [Serializable]
    [XmlType(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public enum shipmentDestinationTypeType {
        
        Commercial,
        
        Residential,
        
        None,
    }
    
    [Serializable]
    [XmlType(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public enum weightUOMType {
        Ounces,

        Pounds,

        Grams,

        KG,
    }

    [Serializable]
    [XmlType(Namespace = "http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public enum dimUOMType {
        
        Inches,
        
        Feet,
        
        mm,
        
        cm,
        
        Meters,
    }
    
    [WCF::ServiceContractAttribute(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/", ConfigurationName="PromoStandards.InventoryService.Contract.v1.OrderShipmentNotificationService")]
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface OrderShipmentNotificationService {
        
        // CODEGEN: Generating message contract since the operation getOrderShipmentNotification is neither RPC nor document wrapped.
        [WCF::OperationContractAttribute(Action="getOrderShipmentNotification")]
        [WCF::XmlSerializerFormatAttribute]
        getOrderShipmentNotificationResponse1 getOrderShipmentNotification(getOrderShipmentNotificationRequest1 request);
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [WCF::MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderShipmentNotificationRequest1 {
        
        [WCF::MessageBodyMemberAttribute(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/", Order=0)]
        [XmlElement(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
        public GetOrderShipmentNotificationRequest GetOrderShipmentNotificationRequest;
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [WCF::MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderShipmentNotificationResponse1 {
        
        [WCF::MessageBodyMemberAttribute(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/", Order=0)]
        [XmlElement(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
        public GetOrderShipmentNotificationResponse GetOrderShipmentNotificationResponse;
        
        public getOrderShipmentNotificationResponse1(GetOrderShipmentNotificationResponse GetOrderShipmentNotificationResponse) {
            this.GetOrderShipmentNotificationResponse = GetOrderShipmentNotificationResponse;
        }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationRequest {
        public string wsVersion { get; set; }
        public string id { get; set; }
        public string password { get; set; }
        public GetOrderShipmentNotificationRequestQueryType queryType { get; set; }
        public string referenceNumber { get; set; }
        public DateTime shipmentDateTimeStamp { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponse {
        [XmlArrayItem("OrderShipmentNotification", IsNullable=false)]
        public GetOrderShipmentNotificationResponseOrderShipmentNotification[] OrderShipmentNotificationArray { get; set; }
        public errorMessage errorMessage { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotification {
        public string purchaseOrderNumber { get; set; }
        public bool complete { get; set; }
        [XmlArrayItem("SalesOrder", IsNullable=false)]
        public GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrder[] SalesOrderArray { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrder {
        public string salesOrderNumber { get; set; }
        public bool complete { get; set; }
        [XmlArrayItem("ShipmentLocation", IsNullable=false)]
        public GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocation[] ShipmentLocationArray { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocation {
        public bool complete { get; set; }
        [XmlElement("ShipFromAddress")]
        public GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipFromAddress[] ShipFromAddress { get; set; }
        [XmlElement("ShipToAddress")]
        public GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipToAddress[] ShipToAddress { get; set; }
        public shipmentDestinationTypeType shipmentDestinationType { get; set; }
        [XmlArrayItem("Package", IsNullable=false)]
        public GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationPackage[] PackageArray { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipFromAddress {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string address4 { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string postalCode { get; set; }
        public string country { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipToAddress {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string address4 { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string postalCode { get; set; }
        public string country { get; set; }
    }
    
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationPackage {
        public string trackingNumber { get; set; }
        public string shipmentMethod { get; set; }
        public DateTime shipmentDate { get; set; }
    }
    
    [Serializable]
    [XmlType(Namespace="http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/")]
    [GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    public partial class errorMessage {
        public int code { get; set; }
        public string description { get; set; }
    }
}
