/*
 * Stores each entity type as one whole list, serialized with XmlSerializer into its own XML file,
 * and gives every master-data list the same load, find, save and delete operations on top of that.
 * Every call reads the file again and every change rewrites the whole file, so no state is held in
 * memory apart from the folder path. New ids come from a counter file kept for each type, not from
 * the list alone. Each manager class only fixes the entity type, and ProductManager adds date
 * filtering, approver names and a linked item made when a product is saved.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Selvinix.Systems.BusinessEntities;
using Vellaza.Qasa.Bll;

namespace Selvinix.Systems.Bll
{
    /// <summary>
    /// One XML file per entity type in the data folder. A type with no file yet starts from the
    /// seed file shipped beside the program, if there is one.
    /// </summary>
    public static class DataStore
    {
        /// <summary>
        /// Cached data folder path; null means it is worked out again on the next read of Folder.
        /// </summary>
        private static string folder;

        public static string Folder
        {
            get
            {
                // The DataFolder setting is combined with the program folder, so a relative value
                // such as "Data" lands beside the executable, while an absolute path replaces the
                // base, as Path.Combine does.
                if (folder == null)
                    folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFolder"] ?? "Data");
                return folder;
            }
            // Setting this before any load or store points every type at another folder, and later
            // calls use the new path at once.
            set { folder = value; }
        }

        public static List<T> Load<T>()
        {
            string file = Path.Combine(Folder, typeof(T).Name + ".xml");
            // The seed file is read only while the type has no file in the data folder; after the
            // first Store the data file always wins.
            if (!File.Exists(file)) file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seed", typeof(T).Name + ".xml");
            // With neither file, a type starts as an empty list rather than failing.
            if (!File.Exists(file)) return new List<T>();
            using (var stream = File.OpenRead(file))
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
        }

        /// <summary>
        /// Gives the next id of a type as an identity column does: one more than the last id given,
        /// which is kept in the data folder (type name + ".id"), so an id is never given twice.
        /// </summary>
        public static int NextId<T>(int max_id)
        {
            string file = Path.Combine(Folder, typeof(T).Name + ".id");
            // Takes the larger of the highest id in the list and the counter, plus one: list max 7
            // with counter 9 gives 10, and list max 7 with no counter file gives 8, so an id freed
            // by a delete is not handed out again.
            int id = Math.Max(max_id, File.Exists(file) ? int.Parse(File.ReadAllText(file)) : 0) + 1;
            Directory.CreateDirectory(Folder);
            // The counter is written before the caller stores the list, so the id counts as used
            // even if the save after it fails.
            File.WriteAllText(file, id.ToString());
            return id;
        }

        public static void Store<T>(List<T> list)
        {
            Directory.CreateDirectory(Folder);
            // File.Create replaces the whole file, so the list passed in must be the full list for
            // the type, not just the changed items.
            using (var stream = File.Create(Path.Combine(Folder, typeof(T).Name + ".xml")))
                new XmlSerializer(typeof(List<T>)).Serialize(stream, list);
        }
    }

    public class MasterDataManager<T> where T : Entity
    {
        public static List<T> GetList()
        {
            // Returns a fresh list read from file on each call, so changing it changes nothing
            // stored until Save or Delete is called.
            return DataStore.Load<T>();
        }

        public static T GetItem(int id)
        {
            // Yields null when no item has the id, which includes id 0 for an item not yet saved.
            return GetList().FirstOrDefault(x => x.mId == id);
        }

        /// <summary>
        /// Inserts the item with a new id when its id is 0, else replaces the stored one. Returns the id.
        /// </summary>
        public static int Save(T item)
        {
            List<T> list = GetList();
            // Id 0 marks a new item, and the new id is written into the item passed in; on an
            // empty list the highest id is taken as 0.
            if (item.mId == 0) item.mId = DataStore.NextId<T>(list.Count == 0 ? 0 : list.Max(x => x.mId));
            int index = list.FindIndex(x => x.mId == item.mId);
            // A non-zero id that is not in the list is appended as it is, so an item can be
            // inserted with a chosen id.
            if (index >= 0) list[index] = item;
            else list.Add(item);
            DataStore.Store(list);
            return item.mId;
        }

        public static void Delete(T item)
        {
            List<T> list = GetList();
            // Matches by id only, so any instance with the same id removes the stored one; an id
            // that is not there leaves the list unchanged, but the file is still rewritten.
            list.RemoveAll(x => x.mId == item.mId);
            DataStore.Store(list);
        }
    }

    public class UnitManager : MasterDataManager<Unit> { }
    public class ProductTypeManager : MasterDataManager<ProductType> { }
    public class ProductCategoryManager : MasterDataManager<ProductCategory> { }
    public class PersonnelManager : MasterDataManager<Personnel> { }
    public class SupplierManager : MasterDataManager<Supplier> { }
    public class DepartmentManager : MasterDataManager<Department> { }
    public class DivisionManager : MasterDataManager<Division> { }
    public class SectionManager : MasterDataManager<Section> { }
    public class CurrencyManager : MasterDataManager<Currency> { }
    public class CustomerManager : MasterDataManager<Customer> { }
    public class CustomerAddressesDetailManager : MasterDataManager<CustomerAddressesDetail> { }
    public class ProductTrackingManager : MasterDataManager<ProductTracking> { }
    public class ProductLocationManager : MasterDataManager<ProductLocation> { }
    public class ProductGroupingManager : MasterDataManager<ProductGrouping> { }
    public class WarehouseManager : MasterDataManager<Warehouse> { }
    public class CanvassDetailAliasCodeManager : MasterDataManager<CanvassDetailAliasCode> { }
    public class PurchasingManager : MasterDataManager<Purchasing> { }
    public class InventoryManager : MasterDataManager<Inventory> { }
    public class InventoryCategoryManager : MasterDataManager<InventoryCategory> { }
    public class WorkCenterManager : MasterDataManager<WorkCenter> { }
    public class PurchaseChargesManager : MasterDataManager<PurchaseCharges> { }
    public class IncotermsManager : MasterDataManager<Incoterms> { }
    public class StatusManager : MasterDataManager<Status> { }
    public class OperatorManager : MasterDataManager<Operator> { }
    public class ShippingMethodManager : MasterDataManager<ShippingMethod> { }
    public class TypeOfIndustryManager : MasterDataManager<TypeOfIndustry> { }
    public class SupplierCategoryManager : MasterDataManager<SupplierCategory> { }
    public class MeterManager : MasterDataManager<Meter> { }
    public class RollManager : MasterDataManager<Roll> { }
    public class SheetManager : MasterDataManager<Sheet> { }
    public class RoleAccessManager : MasterDataManager<RoleAccess> { }
    public class PurchaseOrderManager : MasterDataManager<PurchaseOrder> { }
    public class SalesInvoiceManager : MasterDataManager<SalesInvoice> { }
    public class CompanyNamesManager : MasterDataManager<CompanyNames> { }
    public class UserManager : MasterDataManager<User> { }
    public class UserRightsManager : MasterDataManager<UserRights> { }

    public class PurchasingReportsManager : MasterDataManager<PurchasingReports>
    {
        public static List<PurchasingReports> GetListControlNoFrom(PurchasingReportsCriteria criteria)
        {
            // Returns every stored report sorted by mNumber as text in ascending order, so "10"
            // comes before "9".
            return GetList().OrderBy(x => x.mNumber).ToList();
        }

        public static List<PurchasingReports> GetListControlNoTo(PurchasingReportsCriteria criteria)
        {
            // The same reports in descending mNumber text order.
            return GetList().OrderByDescending(x => x.mNumber).ToList();
        }
    }

    public class ProductManager : MasterDataManager<Product>
    {
        /// <summary>
        /// Hides the base GetList with new, so only calls made through ProductManager get a
        /// ProductCollection; the base methods still work on the plain list.
        /// </summary>
        public static new ProductCollection GetList()
        {
            var list = new ProductCollection();
            list.AddRange(DataStore.Load<Product>());
            return list;
        }

        /// <summary>
        /// Keeps the products registered between the two dates, both days included, when both are set.
        /// </summary>
        public static ProductCollection GetList(ProductCriteria criteria)
        {
            ProductCollection list = GetList();
            // A null criteria, or either date left unset, returns all products unfiltered.
            if (criteria == null || criteria.mStartDate == null || criteria.mEndDate == null) return list;
            var found = new ProductCollection();
            // Only the date parts are compared, so both end days count in full: a range from 3 to
            // 5 March keeps a product dated 5 March at 17:00.
            found.AddRange(list.Where(x => x.mDate.Date >= criteria.mStartDate.Value.Date && x.mDate.Date <= criteria.mEndDate.Value.Date));
            return found;
        }

        public static new Product GetItem(int id)
        {
            // Loads the stored product through the base lookup, then fills the two display names,
            // which are not kept in the XML.
            Product item = MasterDataManager<Product>.GetItem(id);
            if (item == null) return null;
            List<User> users = UserManager.GetList();
            // An id with no matching user, such as 0 while the product is not yet approved, leaves
            // the name null.
            item.mApprovedByName = users.Where(x => x.mId == item.mApprovedById).Select(x => x.mUserFullName).FirstOrDefault();
            item.mDisapprovedByName = users.Where(x => x.mId == item.mDisapprovedById).Select(x => x.mUserFullName).FirstOrDefault();
            return item;
        }

        /// <summary>
        /// Inserts (registered today) or updates the product, and makes sure it has its item in the
        /// accounting settings. Returns the id.
        /// </summary>
        public static new int Save(Product item)
        {
            Product stored = MasterDataManager<Product>.GetItem(item.mId);
            // An existing product keeps its stored registration date whatever the caller set; only
            // a product not yet stored gets today.
            item.mDate = stored == null ? DateTime.Today : stored.mDate;
            int id = MasterDataManager<Product>.Save(item);
            // The linked item is made only when the lookup returns 0 for this product id, so
            // saving the same product again does not add a second one.
            if (ProductItemManager.GetProductItemId(id) == 0)
                ProductItemManager.Save(new Vellaza.Qasa.BusinessEntities.ProductItem { mProductId = id, mUserFullName = item.mUserFullName });
            return id;
        }
    }
}
