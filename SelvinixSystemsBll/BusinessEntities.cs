/*
 * Defines the records that the data store serializes to XML. Entity gives the integer key, and
 * MasterData adds code, name, posted flag, user id and a name check. Most list types are
 * MasterData with at most a few extra fields. Properties marked XmlIgnore or having no setter are
 * worked out or filled at run time and are never written to the files. Product carries every field
 * of the product form, and ProductCriteria gives the date range that ProductManager filters on.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Selvinix.Systems.Validation;

namespace Selvinix.Systems.BusinessEntities
{
    /// <summary>
    /// Each member has an explicit number, so reordering or adding members does not change the
    /// value of existing ones.
    /// </summary>
    public enum Modules
    {
        Product = 10011,
        UnitForm = 10012,
        ProductTracking = 10013,
        ProductGrouping = 10014,
        Meter = 10015,
        Roll = 10016,
        Sheet = 10017,
        ShippingMethod = 10018,
        ProductCategory = 10019,
        InventoryCategory = 10020,
        ProductLocation = 10021,
        Department = 10022,
        Supplier = 10023
    }

    public class Entity
    {
        /// <summary>
        /// 0 means not yet stored; MasterDataManager.Save gives such an item a new id and
        /// overwrites this value.
        /// </summary>
        public int mId { get; set; }
    }

    /// <summary>
    /// A record of a master-data list: code, name and the posted flag that the combo lists filter on.
    /// </summary>
    public class MasterData : Entity
    {
        public string mCode { get; set; }
        public string mName { get; set; }
        public bool mPost { get; set; }
        public int mUserId { get; set; }

        /// <summary>
        /// Kept out of the XML; each object starts with an empty collection, and only Validate
        /// fills it.
        /// </summary>
        [XmlIgnore]
        public BrokenRulesCollection BrokenRules { get; } = new BrokenRulesCollection();

        /// <summary>
        /// Virtual so a subtype can add rules; it returns true only when no rule is left in the
        /// collection.
        /// </summary>
        public virtual bool Validate()
        {
            // Cleared first, so calling Validate twice does not list the same rule twice.
            BrokenRules.Clear();
            // A null, empty or blank name is the only rule checked here; the leading spaces and
            // bullet are part of the text shown, and ImportProduct trims them.
            if (string.IsNullOrWhiteSpace(mName)) BrokenRules.Add(new BrokenRule("mName", "      •  Name"));
            return BrokenRules.Count == 0;
        }
    }

    public class Unit : MasterData { }
    public class ProductType : MasterData { public int mCategoryId { get; set; } }
    public class ProductCategory : MasterData { }
    public class Personnel : MasterData { }
    public class Supplier : MasterData { }
    public class Department : MasterData { }
    public class Division : MasterData { }
    public class Section : MasterData { }
    public class Currency : MasterData { }
    public class Customer : MasterData { }
    public class CustomerAddressesDetail : MasterData { public int mCustomerId { get; set; } }
    public class ProductTracking : MasterData { }
    public class ProductLocation : MasterData { }
    public class ProductGrouping : MasterData { public int mCategoryId { get; set; } }
    public class Warehouse : MasterData { }
    public class CanvassDetailAliasCode : MasterData { public string mAliasdescription { get; set; } }
    public class Purchasing : MasterData { }
    public class Inventory : MasterData { }
    public class InventoryCategory : MasterData { }
    public class WorkCenter : MasterData { }
    public class PurchaseCharges : MasterData { }
    public class Incoterms : MasterData { }
    public class Status : MasterData { }
    public class Operator : MasterData { }
    public class ShippingMethod : MasterData { }
    public class TypeOfIndustry : MasterData { }
    public class SupplierCategory : MasterData { }
    public class Meter : MasterData { }
    public class Roll : MasterData { }
    public class Sheet : MasterData { }
    public class RoleAccess : MasterData { public string mRole { get; set; } }
    /// <summary>
    /// mNumber is text, so PurchasingReportsManager sorts it character by character rather than by
    /// numeric value.
    /// </summary>
    public class PurchasingReports : MasterData { public string mNumber { get; set; } }
    /// <summary>
    /// Has no members, and the report list methods read nothing from it.
    /// </summary>
    public class PurchasingReportsCriteria { }
    public class CompanyNames : MasterData { public int mCurrencyId { get; set; } }

    public class PurchaseOrder : MasterData
    {
        public int mSupplierId { get; set; }
        public string mCancelledBy { get; set; }
    }

    public class SalesInvoice : MasterData
    {
        public int mCustomerId { get; set; }
        public string mCancelledBy { get; set; }
    }

    /// <summary>
    /// Not a MasterData, so users have no code, name or Validate; mUserFullName is the value
    /// ProductManager copies into the approver names.
    /// </summary>
    public class User : Entity
    {
        public string mUserName { get; set; }
        public string mPassword { get; set; }
        public string mUserFullName { get; set; }
    }

    /// <summary>
    /// The ten rights of one user on one module.
    /// </summary>
    public class UserRights : Entity
    {
        public int mUserId { get; set; }
        public int mModuleId { get; set; }
        public bool mSelect { get; set; }
        public bool mInsert { get; set; }
        public bool mUpdate { get; set; }
        public bool mDelete { get; set; }
        public bool mPrint { get; set; }
        public bool mApproved { get; set; }
        public bool mChecked { get; set; }
        public bool mNoted { get; set; }
        public bool mPrepared { get; set; }
        public bool mReceived { get; set; }
    }

    public class Product : MasterData
    {
        public string mShortName { get; set; }
        public string mItemType { get; set; }
        /// <summary>
        /// Set by ProductManager.Save to today for a new product and to the stored date afterwards;
        /// the date filter compares only its date part.
        /// </summary>
        public DateTime mDate { get; set; }
        public int mUnitId { get; set; }
        public int mProductCategoryId { get; set; }
        public int mInventoryId { get; set; }
        public int mInventoryTypeId { get; set; }
        public int mTrackingId { get; set; }
        public int mLocationId { get; set; }
        public int mGroupingId { get; set; }
        public int mCurrencyId { get; set; }
        public int mPurchaseId { get; set; }
        public int mDepartmentId { get; set; }
        public int mSupplierId { get; set; }
        public int mOperatorId { get; set; }
        public decimal mUnitPrice { get; set; }
        public decimal mUnitCost { get; set; }
        public decimal mBeginningQty { get; set; }
        public int mBufferQty { get; set; }
        public int mGitQty { get; set; }
        public decimal mDiscrepancyRate { get; set; }
        public decimal mReorderLevel { get; set; }
        public decimal mPercentageValue { get; set; }
        public bool mIsconversion { get; set; }
        public decimal mConversionValue { get; set; }
        /// <summary>
        /// User ids that ProductManager.GetItem turns into the names below; 0 matches no user
        /// unless some user has id 0.
        /// </summary>
        public int mApprovedById { get; set; }
        public int mDisapprovedById { get; set; }
        public string mRemarks { get; set; }
        public bool mIsFromCanvassReg { get; set; }
        public int mFromCanvassDetailIdItem { get; set; }
        public int mAtcCodeId { get; set; }
        public int mChartOfAccountIdPayable { get; set; }
        public int mChartOfAccountIdSales { get; set; }
        public int mCashDisbursementId { get; set; }
        public int mCashReceiptsId { get; set; }

        // Nothing in this program moves stock, so the quantity on hand is the beginning quantity,
        // and the minimum quantity is the reorder level.
        public decimal mOnhandQty { get { return mBeginningQty; } }
        /// <summary>
        /// Getter-only properties such as these two are skipped by XmlSerializer, so they are never
        /// stored and always follow the field they read.
        /// </summary>
        public decimal mMinimumQty { get { return mReorderLevel; } }

        /// <summary>
        /// Filled on load or save and never stored; mUserFullName is passed on to the linked item
        /// that ProductManager.Save creates.
        /// </summary>
        [XmlIgnore] public string mApprovedByName { get; set; }
        [XmlIgnore] public string mDisapprovedByName { get; set; }
        [XmlIgnore] public string mUserFullName { get; set; }
    }

    /// <summary>
    /// Named subtype of List&lt;Product&gt; that ProductManager returns in place of a plain list.
    /// </summary>
    public class ProductCollection : List<Product> { }

    public class ProductCriteria
    {
        /// <summary>
        /// Nullable so either end can be left out; ProductManager filters only when both have a
        /// value.
        /// </summary>
        public DateTime? mStartDate { get; set; }
        public DateTime? mEndDate { get; set; }
    }
}
