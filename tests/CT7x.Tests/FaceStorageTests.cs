using CT7x.FaceID;
using OpenNETCF.IoC;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using Xunit;

namespace CT7x.Tests
{
    [Collection("RootWorkItem")]
    public class FaceStorageTests
    {
        [Fact]
        public void KeepsOneActiveTemplatePerEmployeeLockedFirst()
        {
            DataService store = DataServiceTests.NewStore();
            RootWorkItem.Items.Add(store, "item:LOCAL_DATA_STORE");
            var faces = new FaceIdStorageService();

            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 1, Template = new byte[] { 1 }, IsLocked = false });
            faces.StoreTemplate(new FaceIdTemplate { EmployeeID = 7, FaceNumber = 2, Template = new byte[] { 2, 2 }, IsLocked = true });

            Assert.True(Assert.Single(faces.FaceIdRecords).IsLocked);
            Assert.Equal(2, Assert.Single(faces.TemplateCells).FaceNumber);

            faces.SoftDelete(new Employee { EmployeeID = 7 });
            Assert.False(Assert.Single(faces.FaceIdRecords).IsLocked);
        }
    }
}
