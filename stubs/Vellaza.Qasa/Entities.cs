// Stand-in for the host application's library Vellaza.Qasa (business entities).
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vellaza.Qasa.BusinessEntities
{
    public class ChartOfAccount { public int mId { get; set; } public string mCode { get; set; } public string mName { get; set; } public string mNormalBalance { get; set; } public bool mIsPayable { get; set; } }
    public class AtcCode { public int mId { get; set; } public string mCode { get; set; } public string mName { get; set; } }
    public class TransactionBook { public int mId { get; set; } public string mCode { get; set; } public string mName { get; set; } public string mType { get; set; } }

    // An account line, of a transaction book or of a product's accounting settings.
    public class AccountLine
    {
        public int mId { get; set; }
        public int mChartOfAccountId { get; set; }
        public string mChartOfAccountIdCode { get; set; }
        public string mChartOfAccountIdName { get; set; }
        public string mNormalBalance { get; set; }
        public bool mIsPayable { get; set; }
        public bool mNetPurchasesSales { get; set; }
        public bool mVat { get; set; }
        public bool mDiscount { get; set; }
        public int mNoSequence { get; set; }
        public string mFormulaString { get; set; } = "";
        public string mRemarks { get; set; } = "";
    }

    public class TransactionBookDetails : AccountLine { public int mTransactionBookId { get; set; } }
    public class TransactionBookDetailsCollection : List<TransactionBookDetails> { }
    public class TransactionBookDetailsCriteria { public int mTransactionBookId { get; set; } }

    public class ProductItemLine : AccountLine
    {
        public int mProductItem { get; set; }
        [XmlIgnore] public string mDeleteButton { get; set; } = "Delete";
    }
    public class ProductItemPurchase : ProductItemLine { }
    public class ProductItemSales : ProductItemLine { }
    public class ProductItemCashDisbursement : ProductItemLine { }
    public class ProductItemCashReceipts : ProductItemLine { }
    public class ProductItemPurchaseCollection : List<ProductItemPurchase> { }
    public class ProductItemSalesCollection : List<ProductItemSales> { }
    public class ProductItemCashDisbursementCollection : List<ProductItemCashDisbursement> { }
    public class ProductItemCashReceiptsCollection : List<ProductItemCashReceipts> { }
    public class ProductItemCriteria { public int mProductItem { get; set; } }
    public class ProductItemPurchaseCriteria : ProductItemCriteria { }
    public class ProductItemSalesCriteria : ProductItemCriteria { }
    public class ProductItemCashDisbursementCriteria : ProductItemCriteria { }
    public class ProductItemCashReceiptsCriteria : ProductItemCriteria { }

    public class ProductItem
    {
        public int mId { get; set; }
        public int mProductId { get; set; }
        public string mUserFullName { get; set; }
        [XmlIgnore] public ProductItemPurchaseCollection mProductItemPurchaseCollection { get; set; }
        [XmlIgnore] public ProductItemPurchaseCollection mProductItemPurchaseCollectionDeleted { get; set; } = new();
        [XmlIgnore] public ProductItemSalesCollection mProductItemSalesCollection { get; set; }
        [XmlIgnore] public ProductItemSalesCollection mProductItemSalesCollectionDeleted { get; set; } = new();
        [XmlIgnore] public ProductItemCashDisbursementCollection mProductItemCashDisbursementCollection { get; set; }
        [XmlIgnore] public ProductItemCashDisbursementCollection mProductItemCashDisbursementCollectionDeleted { get; set; } = new();
        [XmlIgnore] public ProductItemCashReceiptsCollection mProductItemCashReceiptsCollection { get; set; }
        [XmlIgnore] public ProductItemCashReceiptsCollection mProductItemCashReceiptsCollectionDeleted { get; set; } = new();
    }
}
