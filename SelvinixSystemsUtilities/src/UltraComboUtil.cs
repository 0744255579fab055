/*
 * Fills Infragistics UltraCombo drop-downs with business records fetched through the static
 * manager classes. Each public method configures the combo the same way: most turn on
 * suggest-and-append autocomplete, all set ValueMember to "mId" and a display member, then bind a
 * list with SetDataBinding and a null data member and call Refresh. Most methods keep only records
 * whose mPost flag is true. Some narrow the list further, by a category or customer id passed in,
 * by a list of names, or by whether a record appears on posted, uncancelled transactions. Calls
 * share no state: each one calls the manager's GetList again and rebinds the combo.
 */
#region " SYSTEM NAMESPACE"

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Microsoft.VisualBasic;

#endregion

#region " INFRAGISTICS NAMESPACE"

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;

#endregion

#region " SELVINIX CLASS NAMESPACE"

using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;

#endregion

namespace Selvinix.Systems.Utilities
{
    /// <summary>
    /// Static helper with one method per kind of record. A caller passes an existing UltraCombo and
    /// gets it back bound and refreshed, so each method can be called again to reload the list
    /// after data changes.
    /// </summary>
    public static class UltraComboUtil
    {
        /// <summary>
        /// Because ValueMember is "mId" and DisplayMember is "mName", the combo shows product names
        /// while its Value holds the selected product's id.
        /// </summary>
        public static void Product(UltraCombo myUltraCombo)
        {
            // SuggestAppend both lists matching rows under the text box and completes the typed
            // text inline with the first match.
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            // Only products with mPost true are kept. ToList turns the filtered query into a
            // concrete list that the combo can bind to.
            myUltraCombo.SetDataBinding(ProductManager.GetList().Where(x => x.mPost == true).ToList(), null);
            // Refresh repaints the control so the newly bound rows show straight away.
            myUltraCombo.Refresh();
        }
        public static void Unit(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(UnitManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        /// <summary>
        /// Binds only posted product types whose mCategoryId equals category_id. For example,
        /// category_id 3 keeps posted types in category 3. An id that matches nothing binds an
        /// empty list, so the drop-down has no rows.
        /// </summary>
        public static void ProductType(UltraCombo myUltraCombo, int category_id)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            // Both conditions must hold, so an unposted type is left out even when its category
            // matches.
            myUltraCombo.SetDataBinding(ProductTypeManager.GetList().Where(x => x.mPost == true && x.mCategoryId == category_id).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void ProductCategory(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(ProductCategoryManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Personnel(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(PersonnelManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        /// <summary>
        /// Unlike most methods here, this one does not set AutoCompleteMode, so the combo keeps
        /// whatever mode it already had.
        /// </summary>
        public static void Supplier(UltraCombo myUltraCombo)
        {
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(SupplierManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Department(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(DepartmentManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Division(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(DivisionManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Section(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(SectionManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Currency(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            myUltraCombo.SetDataBinding(CurrencyManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Customer(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(CustomerManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        /// <summary>
        /// Lists the addresses of a single customer. There is no mPost check here, so every address
        /// row with a matching mCustomerId is bound.
        /// </summary>
        public static void CustomerAddress(UltraCombo myUltraCombo, int customerId)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(CustomerAddressesDetailManager.GetList().Where(x => x.mCustomerId == customerId).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void ProductTracking(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(ProductTrackingManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void ProductLocation(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(ProductLocationManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        /// <summary>
        /// Filters the same way as ProductType: a grouping must be posted and belong to
        /// category_id. For example, category_id 2 keeps only posted groupings whose mCategoryId is
        /// 2.
        /// </summary>
        public static void ProductGrouping(UltraCombo myUltraCombo, int category_id)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(ProductGroupingManager.GetList().Where(x => x.mPost == true && x.mCategoryId == category_id).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Warehouse(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(WarehouseManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        /// <summary>
        /// Displays mAliasdescription rather than mName. The manager's list is bound as returned,
        /// with no mPost filter and no ToList copy.
        /// </summary>
        public static void CanvassDetailAliasCode(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mAliasdescription";

            myUltraCombo.SetDataBinding(CanvassDetailAliasCodeManager.GetList(), null);
            myUltraCombo.Refresh();
        }
        public static void Purchasing(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(PurchasingManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void Inventory(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(InventoryManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void InventoryCategory(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(InventoryCategoryManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void WorkCenter(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(WorkCenterManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
        public static void PurchaseCharges(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(PurchaseChargesManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Same pattern as the other lookups: posted incoterms, shown by mName and keyed by mId.
        /// </summary>
        public static void Incoterms(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(IncotermsManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Like Supplier, this method leaves AutoCompleteMode untouched and binds only posted
        /// statuses.
        /// </summary>
        public static void Status(UltraCombo myUltraCombo)
        {
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(StatusManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        public static void Operator(UltraCombo myUltraCombo)
        {
             myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(OperatorManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        public static void ShippingMethod(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(ShippingMethodManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        public static void TypeOfIndustry(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(TypeOfIndustryManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        public static void SupplierCategory(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";

            myUltraCombo.SetDataBinding(SupplierCategoryManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// The rows come from PurchasingReportsManager.GetListControlNoFrom, which receives the
        /// caller's criteria. The combo shows each row's mNumber and keeps mId as its value.
        /// </summary>
        public static void TransactionControlNoFrom(UltraCombo myUltraCombo, PurchasingReportsCriteria criteria)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mNumber";

            // No mPost filter is applied here, so whatever the manager returns for the criteria is
            // bound.
            myUltraCombo.SetDataBinding(PurchasingReportsManager.GetListControlNoFrom(criteria).ToList(), null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Mirrors TransactionControlNoFrom but takes its rows from GetListControlNoTo with the
        /// same criteria, so the two combos can be filled from a single criteria object.
        /// </summary>
        public static void TransactionControlNoTo(UltraCombo myUltraCombo, PurchasingReportsCriteria criteria)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mNumber";

            myUltraCombo.SetDataBinding(PurchasingReportsManager.GetListControlNoTo(criteria).ToList(), null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Limits the supplier list to posted suppliers whose mName appears in suppliername. An
        /// empty name list binds no suppliers, and repeated names in the list make no difference.
        /// </summary>
        public static void FilterSupplier(UltraCombo myUltraCombo, List<string> suppliername)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            // List<string>.Contains uses default string equality, which is exact and
            // case-sensitive. For example, with names ["Acme"], a supplier named "ACME" is not
            // kept. The name test comes before the mPost test in the condition.
            var data = SupplierManager.GetList().Where(x => suppliername.Contains(x.mName) && x.mPost == true).ToList();
            myUltraCombo.SetDataBinding(data, null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Lists suppliers that have at least one purchase order that is posted and not cancelled.
        /// The supplier records themselves are not checked for mPost.
        /// </summary>
        public static void FilterSupplierWithPoTransact(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            // An order counts as not cancelled when mCancelledBy is null or empty. Distinct
            // collapses repeated supplier ids. For example, posted orders for suppliers 5, 5 and
            // 7, plus a cancelled one for 9, give ids [5, 7].
            List<int> poSupplierIds = PurchaseOrderManager.GetList().Where(po => po.mPost == true && string.IsNullOrEmpty(po.mCancelledBy)).Select(po => po.mSupplierId).Distinct().ToList();
            // Each supplier is kept when its mId is in the id list from the previous step, so
            // suppliers with no qualifying order are left out.
            List<Supplier> data = SupplierManager.GetList().Where(supplier => poSupplierIds.Contains(supplier.mId)).ToList();
            myUltraCombo.SetDataBinding(data, null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Works like FilterSupplierWithPoTransact, but for customers: it collects customer ids
        /// from posted, uncancelled sales invoices and binds the matching customers.
        /// </summary>
        public static void FilterCustomerWithInvoiceTransact(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            // Here the lambda parameter named po is a sales invoice, and mCustomerId supplies the
            // ids. Distinct removes repeats when a customer has several invoices.
            List<int> customerIds = SalesInvoiceManager.GetList().Where(po => po.mPost == true && string.IsNullOrEmpty(po.mCancelledBy)).Select(po => po.mCustomerId).Distinct().ToList();
            // Customers are matched only by id, with no mPost check. The lambda parameter named
            // supplier is a customer record.
            List<Customer> data = CustomerManager.GetList().Where(supplier => customerIds.Contains(supplier.mId)).ToList();
            myUltraCombo.SetDataBinding(data, null);
            myUltraCombo.Refresh();
        }

        /// <summary>
        /// Shows each posted role by its mRole text, with mId as the selected value.
        /// </summary>
        public static void RoleAccess(UltraCombo myUltraCombo)
        {
            myUltraCombo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mRole";

            myUltraCombo.SetDataBinding(RoleAccessManager.GetList().Where(x => x.mPost == true).ToList(), null);
            myUltraCombo.Refresh();
        }
    }
}
