/*
 * Wraps a Firebase Realtime Database and Firebase Storage for a fitness app: trainers, clients,
 * admins, plans, goals, requests, payments, exercises and profile pictures. Every read downloads a
 * whole top-level node with OnceAsync, copies chosen fields into fresh objects, and filters in
 * memory with LINQ. Creates append records with PostAsync, so the database generates each key.
 * Updates and deletes re-read the node, take the first record whose fields match, and PutAsync a
 * complete replacement or DeleteAsync at that record's key. Every method catches all exceptions
 * and returns null (queries) or false (writes), so callers must check for those values.
 */
using System;
using System.Collections.Generic;
using Firebase.Database;
using Firebase.Database.Query;
using GymAndPAapp.Tables;
using System.Linq;
using Firebase.Storage;
using System.IO;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GymAndPAapp.ViewModels
{
    public class FireAssistant
    {
        // firebase client connected with database
        public static FirebaseClient firebase = new FirebaseClient("https://fitness-tracker-default-rtdb.example/");

        //save image to cloud store
        public static async Task<string> SaveImage(Stream imgStream, string username) {
            try {
                // The object path depends only on the username, so DelImage, given the same
                // username, targets the object written here.
                var imgUrl = await new FirebaseStorage("fitness-tracker.example").Child("ProfilePics").Child(username + ".jpeg").PutAsync(imgStream);
                return imgUrl;
            }
            catch (Exception ex) {
                // Any failure, such as a network or permission error, collapses to null; the
                // exception is not passed on.
                return null;
            }
        }

        //delete image from cloud store
        public static async Task<bool> DelImage(string username) {
            try {
                 await new FirebaseStorage("fitness-tracker.example").Child("ProfilePics").Child(username + ".jpeg").DeleteAsync();
                return true;
            }
            catch (Exception ex) {
                return false;
            }
        }

        /// <summary>
        /// Returns every exercise as a new Exercises holding only id and name; null on failure, an
        /// empty list when the node has no children.
        /// </summary>
        public static async Task<List<Exercises>> GetExcercises()
        {
            try
            {
                // OnceAsync fetches the whole Exercises node once; each item.Object is the
                // deserialized record, and item.Key, the generated database key, is dropped here.
                List<Exercises> exercises = (await firebase
                .Child("Exercises")
                .OnceAsync<Exercises>()).Select(item => new Exercises
                {
                    id = item.Object.id,
                    name = item.Object.name
                }).ToList();

                return exercises;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Appends an exercise whose id is one more than the largest id already stored, so ids
        /// increase but need not be contiguous.
        /// </summary>
        public static async Task<bool> AddExercise(string name)
        {
            try
            {
                // If the read fails, GetExcercises returns null, exlist.Count then throws, and the
                // catch below turns that into false without posting.
                var exlist = await GetExcercises();
                var exlistid = 1;
                // Empty list gives id 1; otherwise, for stored ids 1, 4 and 2, Max is 4 and the
                // new id is 5. Two callers running at once can read the same maximum and post
                // equal ids.
                if (exlist.Count == 0)
                {
                    exlistid = 1;
                }
                else
                    exlistid = exlist.Max(a => a.id) + 1;

                Exercises exercise = new Exercises
                {
                    id = exlistid,
                    name = name
                };
                // PostAsync adds a child under a new generated key, so calling this twice with the
                // same name stores two records.
                await firebase.Child("Exercises")
               .PostAsync(exercise);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads all clients with UserName, Token, TrainerName, PlanTitle and Email copied; the
        /// lookups below filter this list in memory.
        /// </summary>
        public static async Task<List<Clients>> GetAllClients()
        {
            try
            {
                List<Clients> clientList = (await firebase
                .Child("Clients")
                .OnceAsync<Clients>()).Select(item => new Clients
                {
                    UserName = item.Object.UserName,
                    Token = item.Object.Token,
                    TrainerName = item.Object.TrainerName,
                    PlanTitle = item.Object.PlanTitle,
                    Email = item.Object.Email
                }).ToList();

                return clientList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads all trainers with UserName, Token and PaypalAddress; GetTrainer and
        /// CheckUsernameTrainer search this list.
        /// </summary>
        public static async Task<List<Trainers>> GetAllTrainers()
        {
            try
            {
                List<Trainers> trainerList = (await firebase
                .Child("Trainers")
                .OnceAsync<Trainers>()).Select(item => new Trainers
                {
                    UserName = item.Object.UserName,
                    Token = item.Object.Token,
                    PaypalAddress = item.Object.PaypalAddress

                }).ToList();

                return trainerList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Loads every plan with all fields, including Client and active; filtering on trainer,
        /// client or active state is left to the callers below.
        /// </summary>
        public static async Task<List<Plans>> GetAllPlans()
        {
            try
            {
                List<Plans> planlist = (await firebase
                .Child("Plans")
                .OnceAsync<Plans>()).Select(item => new Plans
                {
                    PlanTitle = item.Object.PlanTitle,
                    Monday = item.Object.Monday,
                    Tuesday = item.Object.Tuesday,
                    Wednesday = item.Object.Wednesday,
                    Thursday = item.Object.Thursday,
                    Friday = item.Object.Friday,
                    Saturday = item.Object.Saturday,
                    Sunday = item.Object.Sunday,
                    TrainerName = item.Object.TrainerName,
                    Description = item.Object.Description,
                    Calorie = item.Object.Calorie,
                    Fee = item.Object.Fee,
                    Link = item.Object.Link,
                    Client = item.Object.Client,
                    active = item.Object.active

                }).ToList();

                return planlist;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Loads every goal with Goal, Done and UserName; GetGoal narrows it to one user.
        /// </summary>
        public static async Task<List<Goals>> GetAllGoals()
        {
            try
            {
                List<Goals> goalList = (await firebase
                .Child("Goals")
                .OnceAsync<Goals>()).Select(item => new Goals
                {
                    Goal = item.Object.Goal,
                    Done = item.Object.Done,
                    UserName = item.Object.UserName

                }).ToList();

                return goalList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Loads every training request; GetRequests narrows it to one trainer.
        /// </summary>
        public static async Task<List<Requests>> GetAllRequests()
        {
            try
            {
                List<Requests> requestList = (await firebase
                .Child("Requests")
                .OnceAsync<Requests>()).Select(item => new Requests
                {
                    ClientName = item.Object.ClientName,
                    TrainerName = item.Object.TrainerName,
                    Age = item.Object.Age,
                    Height = item.Object.Height,
                    Goals = item.Object.Goals,
                    Equipment = item.Object.Equipment,
                    Weight = item.Object.Weight

                }).ToList();

                return requestList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Loads every payment record; GetPayments narrows it to one trainer.
        /// </summary>
        public static async Task<List<Payments>> GetAllPayments()
        {
            try
            {
                List<Payments> paymentsList = (await firebase
                .Child("Payments")
                .OnceAsync<Payments>()).Select(item => new Payments
                {
                    ClientName = item.Object.ClientName,
                    TrainerName = item.Object.TrainerName,
                    PlanTitle = item.Object.PlanTitle,
                    Amount = item.Object.Amount,
                    Date = item.Object.Date

                }).ToList();

                return paymentsList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Loads all Admin records with UserName and Token.
        /// </summary>
        public static async Task<List<Admin>> GetAdminDetails()
        {
            try
            {
                List<Admin> adminList = (await firebase
                .Child("Admin")
                .OnceAsync<Admin>()).Select(item => new Admin
                {
                    UserName = item.Object.UserName,
                    Token = item.Object.Token
                }).ToList();

                return adminList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the admin whose Token equals the argument; null when none matches or the read
        /// fails.
        /// </summary>
        public static async Task<Admin> GetAdmin(string token)
        {
            try
            {
                var getAdminDetails = await GetAdminDetails();

                var firebase2 = await firebase
                .Child("Admin")
                .OnceAsync<Admin>();

                // If GetAdminDetails returned null, the Where call throws and the catch returns
                // null, so both cases look alike to the caller. With several matches the first in
                // read order wins.
                return getAdminDetails.Where(a => a.Token == token).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the requests addressed to one trainer, copied into new Requests objects; an
        /// empty list when there are none, null on failure.
        /// </summary>
        public static async Task<List<Requests>> GetRequests(string trainername)
        {
            try
            {
                var getRequests = await GetAllRequests();

                var firebase2 = await firebase
                .Child("Requests")
                .OnceAsync<Requests>();

                // Matching is exact and case-sensitive on TrainerName; every request field is
                // copied across.
                var requestList = getRequests.Where(a => a.TrainerName == trainername).Select(item => new Requests
                {
                    ClientName = item.ClientName,
                    TrainerName = item.TrainerName,
                    Age = item.Age,
                    Height = item.Height,
                    Goals = item.Goals,
                    Equipment = item.Equipment,
                    Weight = item.Weight

                }).ToList();

                return requestList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Looks up a client by Token; returns the first match, or null when there is no match or
        /// any error.
        /// </summary>
        public static async Task<Clients> GetClient(string token)
        {
            try
            {
                var allClients = await GetAllClients();

                var client = await firebase
                .Child("Clients")
                .OnceAsync<Clients>();

                return allClients.Where(a => a.Token == token).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a client by exact UserName. A non-null result means the name is taken among
        /// clients; a null result can also mean the read failed.
        /// </summary>
        public static async Task<Clients> CheckUsernameClient(string username)
        {
            try
            {
                var allClients = await GetAllClients();

                var client = await firebase
                .Child("Clients")
                .OnceAsync<Clients>();

                return allClients.Where(a => a.UserName == username).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Trainer counterpart of CheckUsernameClient: first trainer with this exact UserName, or
        /// null.
        /// </summary>
        public static async Task<Trainers> CheckUsernameTrainer(string username)
        {
            try
            {
                var allTrainers = await GetAllTrainers();

                var trainers = await firebase
                .Child("Trainers")
                .OnceAsync<Trainers>();

                return allTrainers.Where(a => a.UserName == username).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists clients whose TrainerName equals the given trainer username, returning only
        /// UserName and PlanTitle; Token, Email and TrainerName are left unset in the results.
        /// </summary>
        public static async Task<List<Clients>> GetTrainerClients(string username)
        {
            try
            {
                var allClients = await GetAllClients();
               
                var trainers = await firebase
                .Child("Clients")
                .OnceAsync<Clients>();

                var clientList = allClients.Where(a => a.TrainerName == username).Select(item => new Clients
                {
                    UserName = item.UserName,
                    PlanTitle = item.PlanTitle

                }).ToList();

                return clientList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Looks up a trainer by Token; first match or null.
        /// </summary>
        public static async Task<Trainers> GetTrainer(string token)
        {
            try
            {
                var allTrainers = await GetAllTrainers();

                var trainers = await firebase
                .Child("Trainers")
                .OnceAsync<Trainers>();

                return allTrainers.Where(a => a.Token == token).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the list of active plans a given client may see from one trainer: open plans
        /// (Client is null) followed by plans assigned to this client by name.
        /// </summary>
        public static async Task<List<Plans>> GetPlan(string trainername, string username)
        {
            try
            {
                var planlist = await GetAllPlans();

                var plans = await firebase
                .Child("Plans")
                .OnceAsync<Plans>();


                // First part: active plans of the trainer with no Client set. Client and active
                // are not copied, so they are null and default in the results.
                var plan1 = planlist.Where(a => a.TrainerName == trainername && a.Client == null && a.active == true).Select(item => new Plans
                {
                    PlanTitle = item.PlanTitle,
                    Monday = item.Monday,
                    Tuesday = item.Tuesday,
                    Wednesday = item.Wednesday,
                    Thursday = item.Thursday,
                    Friday = item.Friday,
                    Saturday = item.Saturday,
                    Sunday = item.Sunday,
                    TrainerName = item.TrainerName,
                    Calorie = item.Calorie,
                    Fee = item.Fee,
                    Description = item.Description,
                    Link = item.Link
                }).ToList();

                // Second part: active plans whose Client is exactly this username. A null username
                // makes this match the same plans as the first part, so they would appear twice.
                var plan2 = planlist.Where(a => a.TrainerName == trainername && a.Client == username && a.active == true).Select(item => new Plans
                {
                    PlanTitle = item.PlanTitle,
                    Monday = item.Monday,
                    Tuesday = item.Tuesday,
                    Wednesday = item.Wednesday,
                    Thursday = item.Thursday,
                    Friday = item.Friday,
                    Saturday = item.Saturday,
                    Sunday = item.Sunday,
                    TrainerName = item.TrainerName,
                    Calorie = item.Calorie,
                    Fee = item.Fee,
                    Description = item.Description,
                    Link = item.Link
                }).ToList();

                // Concat keeps order: all open plans first, then the client's own. For example,
                // two open plans and one assigned plan give a three-item list with the assigned
                // plan last.
                List<Plans> newPlanlist = plan1.Concat<Plans>(plan2).ToList();

                return newPlanlist;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns all of a trainer's active plans, open or assigned, with Client copied so the
        /// caller can tell them apart; active itself is not copied.
        /// </summary>
        public static async Task<List<Plans>> GetPlanTrainer(string trainername)
        {
            try
            {
                var planlist = await GetAllPlans();

                var plans = await firebase
                .Child("Plans")
                .OnceAsync<Plans>();


                // Plans marked inactive by DeletePlan are filtered out here by the active == true
                // test.
                return planlist.Where(a => a.TrainerName == trainername && a.active == true).Select(item => new Plans
                {
                    PlanTitle = item.PlanTitle,
                    Monday = item.Monday,
                    Tuesday = item.Tuesday,
                    Wednesday = item.Wednesday,
                    Thursday = item.Thursday,
                    Friday = item.Friday,
                    Saturday = item.Saturday,
                    Sunday = item.Sunday,
                    TrainerName = item.TrainerName,
                    Calorie = item.Calorie,
                    Fee = item.Fee,
                    Description = item.Description,
                    Link = item.Link,
                    Client = item.Client
                }).ToList();


            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns one user's goals as Goal and Done pairs; UserName is not set on the returned
        /// objects.
        /// </summary>
        public static async Task<List<Goals>> GetGoal(string username)
        {
            try
            {
                var goalList = await GetAllGoals();

                var goals = await firebase
                .Child("Goals")
                .OnceAsync<Goals>();


                return goalList.Where(a => a.UserName == username).Select(item => new Goals
                {
                    Goal = item.Goal,
                    Done = item.Done
                }).ToList();


            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first plan with this trainer and title. Unlike GetPlan and GetPlanTrainer it
        /// ignores active, so a plan deactivated by DeletePlan is still found.
        /// </summary>
        public static async Task<Plans> GetPlanByTitle(string trainername, string plantitle)
        {
            try
            {
                var planlist = await GetAllPlans();

                var plans = await firebase
                .Child("Plans")
                .OnceAsync<Plans>();

                return planlist.Where(a => a.TrainerName == trainername && a.PlanTitle == plantitle).FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the payments recorded against one trainer, copied field by field.
        /// </summary>
        public static async Task<List<Payments>> GetPayments(string trainername)
        {
            try
            {
                var paymentlist = await GetAllPayments();

                var plans = await firebase
                .Child("Payments")
                .OnceAsync<Payments>();
                return paymentlist.Where(a => a.TrainerName == trainername).Select(item => new Payments
                {
                    ClientName = item.ClientName,
                    TrainerName = item.TrainerName,
                    PlanTitle = item.PlanTitle,
                    Amount = item.Amount,
                    Date = item.Date
                }).ToList();
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Appends a client record with only UserName, Token and Email; TrainerName and PlanTitle
        /// stay empty until UpdateClientTrainer and UpdateClientPlan fill them. No uniqueness check
        /// is made here.
        /// </summary>
        public static async Task<bool> AddClient(string username, string token, string email)
        {
            try
            {
                Clients clients = new Clients
                {
                    UserName = username,
                    Token = token,
                    Email = email
                };
                await firebase.Child("Clients")
               .PostAsync(clients);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a trainer record; as with AddClient, callers decide beforehand whether the
        /// username is free, for instance with CheckUsernameTrainer.
        /// </summary>
        public static async Task<bool> AddTrainer(string username, string token, string paypal)
        {
            try
            {
                Trainers trainers = new Trainers
                {
                    UserName = username,
                    Token = token,
                    PaypalAddress = paypal
                };
                await firebase.Child("Trainers")
               .PostAsync(trainers);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Appends an Admin record with UserName and Token.
        /// </summary>
        public static async Task<bool> AddAdmin(string username, string token)
        {
            try
            {
                Admin admin = new Admin
                {
                    UserName = username,
                    Token = token
                };
                await firebase.Child("Admin")
               .PostAsync(admin);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores a new plan. A null client makes it an open plan offered to every client in
        /// GetPlan; a username makes it visible to that client only.
        /// </summary>
        public static async Task<bool> AddPlan(string username, string title, string mon, string tue, string wed, string thur, string fri, string sat,
            string sun, string description, string calorie, string link, string fee, string client)
        {
            try
            {
                // active starts true; the plan lookups that filter on active depend on it, and
                // DeletePlan sets it to false.
                Plans plans = new Plans
                {
                    TrainerName = username,
                    PlanTitle = title,
                    Monday = mon,
                    Tuesday = tue,
                    Wednesday = wed,
                    Thursday = thur,
                    Friday = fri,
                    Saturday = sat,
                    Sunday = sun,
                    Description = description,
                    Calorie = calorie,
                    Link = link,
                    Fee = fee,
                    Client = client,
                    active = true
                };
                // A generated key is used, so two plans with the same trainer and title can
                // coexist; title-based lookups then act on the first one read.
                await firebase.Child("Plans")
                .PostAsync(plans);


                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a goal for a user. Done is left at its default, and UpdateGoal later sets it to
        /// true.
        /// </summary>
        public static async Task<bool> AddGoal(string username, string goal)
        {
            try
            {
                Goals goals = new Goals
                {
                    UserName = username,
                    Goal = goal
                };
                await firebase.Child("Goals")
                .PostAsync(goals);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Records a payment; the amount is stored as text with a euro sign prepended, so "25" is
        /// saved as "€25".
        /// </summary>
        public static async Task<bool> AddPayment(string username, string amount, string date, string trainername, string plan)
        {
            try
            {
                Payments payment = new Payments
                {
                    TrainerName = trainername,
                    Amount = "€" + amount,
                    ClientName = username,
                    Date = date,
                    PlanTitle = plan
                };
                await firebase.Child("Payments")
               .PostAsync(payment);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a client's request to a trainer with the given profile details, all kept as
        /// strings. DeleteRequest later removes it by the client and trainer pair.
        /// </summary>
        public static async Task<bool> MakeRequest(string username, string trainername, string age, string height, string goals, string equipment, string weight)
        {
            try
            {


                Requests request = new Requests
                {
                    TrainerName = trainername,
                    Age = age,
                    ClientName = username,
                    Height = height,
                    Goals = goals,
                    Equipment = equipment,
                    Weight = weight
                };
                await firebase.Child("Requests")
               .PostAsync(request);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Assigns a trainer to the first client with this username, keeping that client's other
        /// fields.
        /// </summary>
        public static async Task<bool> UpdateClientTrainer(string username, string TrainerName)
        {
            try
            {
                // The read keeps item.Key so the exact child can be overwritten. No match leaves
                // client null, client.Key throws, and the method returns false.
                var client = (await firebase
                  .Child("Clients")
                  .OnceAsync<Clients>()).Where(a => a.Object.UserName == username).FirstOrDefault();

                // PutAsync replaces the whole child, so every field to keep is copied from the
                // stored record; a field left out of this object would be erased.
                await firebase.Child("Clients").Child(client.Key).PutAsync(new Clients() { UserName = username, Token = client.Object.Token, TrainerName = TrainerName, PlanTitle = client.Object.PlanTitle, Email = client.Object.Email });
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets PlanTitle on the client found by Token, copying the other four fields so they
        /// survive the full replacement.
        /// </summary>
        public static async Task<bool> UpdateClientPlan(string token, string Title)
        {
            try
            {
                var client = (await firebase
                  .Child("Clients")
                  .OnceAsync<Clients>()).Where(a => a.Object.Token == token).FirstOrDefault();

                await firebase.Child("Clients").Child(client.Key).PutAsync(new Clients() { UserName = client.Object.UserName, Token = client.Object.Token, TrainerName = client.Object.TrainerName, PlanTitle = Title, Email = client.Object.Email });
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Marks a goal done by rewriting the first goal that matches both user and goal text; true
        /// means the write finished.
        /// </summary>
        public static async Task<bool> UpdateGoal(string username, string goal)
        {
            try
            {
                var toUpdateGoal = (await firebase
                  .Child("Goals")
                  .OnceAsync<Goals>()).Where(a => a.Object.UserName == username && a.Object.Goal == goal).FirstOrDefault();

                // The replacement holds UserName, Goal and Done = true, so matching later by the
                // same text still finds it.
                await firebase.Child("Goals").Child(toUpdateGoal.Key).PutAsync(new Goals() { UserName = username, Goal = goal, Done = true });
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Renames and edits a plan identified by trainer and old title, and moves every client of
        /// that trainer still on the old title over to the new one.
        /// </summary>
        public static async Task<bool> UpdatePlan(string trainername, string mon, string tue, string wed, string thur, string fri, string sat, string sun,
            string plantitle, string oldtitle, string description, string calorie, string fee, string client, string link)
        {
            try
            {
                var plans = await firebase
               .Child("Plans")
               .OnceAsync<Plans>();


                // Picked before the clients are touched; the plan itself is written only after the
                // client loop.
                var toUpdatePlan = plans.Where(a => a.Object.TrainerName == trainername && a.Object.PlanTitle == oldtitle).FirstOrDefault();

                var clients = await firebase
               .Child("Clients")
               .OnceAsync<Clients>();

                // Counts affected clients once, so the loop below runs exactly that many times.
                var countClients = clients.Where(a => a.Object.TrainerName == trainername && a.Object.PlanTitle == oldtitle).Count();

                for (int i = 0; i < countClients; i++)
                {
                    // Each pass re-reads Clients and takes the first remaining match. When the
                    // title changes, the client rewritten in the previous pass no longer matches
                    // oldtitle, so three matching clients are handled in three passes.
                    var toUpdateClient = (await firebase.Child("Clients").OnceAsync<Clients>()).Where(a => a.Object.TrainerName == trainername && a.Object.PlanTitle == oldtitle).FirstOrDefault();

                    // Only PlanTitle changes; the other four fields are copied so the full
                    // replacement keeps them.
                    await firebase.Child("Clients").Child(toUpdateClient.Key).PutAsync(new Clients()
                    {
                        UserName = toUpdateClient.Object.UserName,
                        Token = toUpdateClient.Object.Token,
                        TrainerName = toUpdateClient.Object.TrainerName,
                        PlanTitle = plantitle,
                        Email = toUpdateClient.Object.Email,
                    });
                }
                // Overwrites the plan with the new values but keeps its stored active flag. If no
                // plan matched, toUpdatePlan.Key throws here, after the client loop has already
                // run, and false is returned.
                await firebase.Child("Plans").Child(toUpdatePlan.Key).PutAsync(new Plans()
                {
                    TrainerName = trainername,
                    PlanTitle = plantitle,
                    Monday = mon,
                    Tuesday = tue,
                    Wednesday = wed,
                    Thursday = thur,
                    Friday = fri,
                    Saturday = sat,
                    Sunday = sun,
                    Fee = fee,
                    Calorie = calorie,
                    Description = description,
                    Client = client,
                    Link = link,
                    active = toUpdatePlan.Object.active
                });
                return true;



            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Removes the first client record matching both username and token; no match throws on Key
        /// and yields false.
        /// </summary>
        public static async Task<bool> DeleteClient(string username, string token)
        {
            try
            {
                var toDeleteClient = (await firebase
                  .Child("Clients")
                  .OnceAsync<Clients>()).Where(a => a.Object.UserName == username && a.Object.Token == token).FirstOrDefault();

                await firebase.Child("Clients").Child(toDeleteClient.Key).DeleteAsync();
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Removes the first trainer record matching both username and token; false when none
        /// matches or the call fails.
        /// </summary>
        public static async Task<bool> DeleteTrainer(string username, string token)
        {
            try
            {
                var toDeleteTrainer = (await firebase
                  .Child("Trainers")
                  .OnceAsync<Trainers>()).Where(a => a.Object.UserName == username && a.Object.Token == token).FirstOrDefault();

                await firebase.Child("Trainers").Child(toDeleteTrainer.Key).DeleteAsync();
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Deletes the first goal with this user and exact goal text; a duplicate goal with the
        /// same text stays.
        /// </summary>
        public static async Task<bool> DeleteGoal(string username, string goal)
        {
            try
            {
                var toDeleteGoal = (await firebase
                  .Child("Goals")
                  .OnceAsync<Goals>()).Where(a => a.Object.UserName == username && a.Object.Goal == goal).FirstOrDefault();

                await firebase.Child("Goals").Child(toDeleteGoal.Key).DeleteAsync();
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a single request for this client and trainer pair; if the same client sent
        /// several, only the first read is removed.
        /// </summary>
        public static async Task<bool> DeleteRequest(string trainername, string clientname)
        {
            try
            {
                var toDeleteRequest = (await firebase
                  .Child("Requests")
                  .OnceAsync<Requests>()).Where(a => a.Object.ClientName == clientname && a.Object.TrainerName == trainername).FirstOrDefault();

                await firebase.Child("Requests").Child(toDeleteRequest.Key).DeleteAsync();
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Retires a plan instead of deleting it: the record stays in place with active set to
        /// false.
        /// </summary>
        public static async Task<bool> DeletePlan(string trainer, string plantitle)
        {
            try
            {
                var plans = await firebase
               .Child("Plans")
               .OnceAsync<Plans>();


                // First plan with this trainer and title; null leads to an exception on Key and a
                // false result.
                var toUpdatePlan = plans.Where(a => a.Object.TrainerName == trainer && a.Object.PlanTitle == plantitle).FirstOrDefault();

                // All stored fields are copied back so only active changes. GetPlan and
                // GetPlanTrainer stop listing the plan, while GetPlanByTitle and GetAllPlans still
                // return it.
                await firebase.Child("Plans").Child(toUpdatePlan.Key).PutAsync(new Plans()
                {
                    TrainerName = trainer,
                    PlanTitle = plantitle,
                    Monday = toUpdatePlan.Object.Monday,
                    Tuesday = toUpdatePlan.Object.Tuesday,
                    Wednesday = toUpdatePlan.Object.Wednesday,
                    Thursday = toUpdatePlan.Object.Thursday,
                    Friday = toUpdatePlan.Object.Friday,
                    Saturday = toUpdatePlan.Object.Saturday,
                    Sunday = toUpdatePlan.Object.Sunday,
                    Fee = toUpdatePlan.Object.Fee,
                    Calorie = toUpdatePlan.Object.Calorie,
                    Description = toUpdatePlan.Object.Description,
                    Client = toUpdatePlan.Object.Client,
                    Link = toUpdatePlan.Object.Link,
                    active = false
                }) ;
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

    }
}
