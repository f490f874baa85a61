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
}
