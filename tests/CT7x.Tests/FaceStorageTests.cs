/*
 * Tests FaceIdStorageService over a fresh DataService that is put into RootWorkItem under
 * "item:LOCAL_DATA_STORE" before the service is made. Templates are stored per employee, and the
 * tests read them back through FaceIdRecords, the matcher's TemplateCells and the store. The
 * checks cover a locked template winning over an unlocked one, soft deletion emptying the records,
 * and repeated unlocked stores beside a locked one updating a single row.
 */
using CT7x.FaceID;
using OpenNETCF.IoC;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The "RootWorkItem" collection keeps these tests from running beside others that change the
    /// global RootWorkItem.
    /// </summary>
    [Collection("RootWorkItem")]
    public class FaceStorageTests
    {
        private static FaceIdStorageService NewFaces(out DataService store)
        {
            store = DataServiceTests.NewStore();
            // Added before the service is constructed, so the store is already in the work item
            // when the service is made.
            RootWorkItem.Items.Add(store, "item:LOCAL_DATA_STORE");
            return new FaceIdStorageService();
        }

        [Fact]
        public void KeepsOneActiveTemplatePerEmployeeLockedFirst()
        {
            DataService store;
            var faces = NewFaces(out store);

            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 1 }, IsLocked = false });
            // This second template is locked, so it is the one kept: the single record is locked
            // and the single cell is FaceNumber 2.
            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 2, Template = new byte[] { 2, 2 }, IsLocked = true });

            Assert.True(Assert.Single(faces.FaceIdRecords).IsLocked);
            Assert.Equal(2, Assert.Single(faces.TemplateCells).FaceNumber);

            // Deleting the face scan deletes both, so the employee is no longer matched.
            faces.SoftDelete(new Employee { EmployeeID = 7 });
            Assert.Empty(faces.FaceIdRecords);
        }

        [Fact]
        public void TheMatcherCellsShowATemplateJustStored()
        {
            DataService store;
            var faces = NewFaces(out store);

            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 1 } });

            Assert.Single(faces.TemplateCells);
        }

        [Fact]
        public void StoringAnUnlockedTemplateAgainBesideALockedOneUpdatesIt()
        {
            DataService store;
            var faces = NewFaces(out store);
            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 1 }, IsLocked = true });

            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 2 } });
            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 3 } });

            // After two unlocked stores, exactly one unlocked row exists, and it holds the later
            // bytes, so its first byte is 3.
            Assert.Equal(3, Assert.Single(store.GetAllFaceIdTemplates(), t => !t.IsLocked).Template[0]);
        }
    }
}
