using System;
using System.Collections;

//Создать класс Firm (название фирмы, адрес), в котором в виде массива объектов
//определяется список сотрудников, учитывая данные о каждом сотруднике, указанные в предыдущей задаче.
//Назначить конструктор по умолчанию, вывести информацию об активах и сотрудниках фирмы. Перегрузить операции
//« +» и «–» как методы класса, предусмотрев добавление и удаление сотрудника из
//текущей фирмы. Реализовать возможные сравнения для полей класса: возраст сотрудника,
//стаж его работы и должности, которые он занимает.
internal class Cooperator
{
    private string Name;
    private string LastName;
    //возраст
    private ushort Age;
    //стаж работы
    private ushort LengthOfWork;
    //должность
    public string AppointmentCooperator;
    //ввод информации о сотруднике
    public void EnterCooperator()
    {
        Console.Write("Введите имя сотрудника:\t\t");
        Name = Console.ReadLine();
        Console.Write("Введите фамилию:\t\t");
        LastName = Console.ReadLine();
        Console.Write("Введите возраст сотрудника:\t");
        Age = EnterNumber();
        Console.Write("Введите стаж работы:\t\t");
        LengthOfWork = EnterNumber();
    }
    //ввод числа: возраста или стажа
    public static ushort EnterNumber()
    {
        ushort number;
        // Empty, non-numeric, negative or over-65535 input is asked for again.
        while (!ushort.TryParse(Console.ReadLine(), out number))
            Console.Write("Некорректный ввод. Пожалуйста, повторите.\t");
        return number;
    }
    
    //конструктор сотрудника
    public Cooperator(string name, string lastname, ushort age, ushort lwork, string app)
        {
            Name = name;
            LastName = lastname;
            Age = age;
            LengthOfWork = lwork;
            AppointmentCooperator = app;
        }
    //конструктор сотрудника по умолчанию
    public Cooperator()
    {
        Name = "Иван";
        LastName = "Иванов";
        Age = 30;
        LengthOfWork = 0;
        AppointmentCooperator = "Программист";
    }
    public string name
    {
        get
        {
            return Name;
        }
        set
        {
            Name = value;
        }
    }
    public string lastname
    {
        get
        {
            return LastName;
        }
        set
        {
            LastName = value;
        }
    }
    public ushort age
    {
        get
        {
            return Age;
        }
        set
        {
            Age = value;
        }
    }
    public ushort lengthofwork
    {
        get
        {
            return LengthOfWork;
        }
        set
        {
            LengthOfWork = value;
        }
    }
    public string appointmentcooperator
    {
        get
        {
            return AppointmentCooperator;
        }
        set
        {
            AppointmentCooperator = value;
        }
    }
    //вывод на экран информации о сотруднике
    public void Print()
    {
        string output = "Имя:\t\t{0}\nФамилия:\t{1}\nВозраст:\t{2}\nСтаж работы:\t{3}\nДолжность:\t{4}\n";
        Console.WriteLine(output, Name, LastName, Age, LengthOfWork, AppointmentCooperator);
    }
    //метод сравнения данных сотрудника
    public bool CompareInfo(string name, string lastname, ushort age)
    {
        // An employee is identified only by name, surname and age; years of service and position
        // are ignored, so two such employees are indistinguishable.
        if (Name == name && LastName == lastname && Age == age)
            return true;
        else
            return false;
    }
}

//класс фирмы с должностями сотрудников
internal class Firm: IEnumerable, IEnumerator
{
    //набор перечислений
    enum Appointment
    {
        Программист,
        Аналитик,
        Менеджер,
        Бухгалтер,
        Секретарь,
        Директор
    }

    private Cooperator[] ListCoop;
    //Название фирмы
    private string NameFirm;
    //Адрес фирмы
    private string Address;
    private Int32 curpos = -1;
    
    //Конструктор класса фирмы по умолчанию
    public Firm()
    {
        NameFirm = "Программист+";
        Address = "Страна, город Примерный, улица Образцовая 1";
        // The default firm starts with exactly one employee, which lets it serve as the
        // single-entry carrier that operators + and - read from slot 0.
        ListCoop = new Cooperator[1];
        ListCoop[0] = new Cooperator("Петр", "Сидоров", 25, 3, "Программист");
    }
    //конструктор класса фирмы
    public Firm(string name, string address, int len)
    {
        NameFirm = name;
        Address = address;
        ListCoop = new Cooperator[len];
        for (int i = 0; i < ListCoop.Length; i++)
        {
            // Each slot gets its own default Cooperator, so no slot is null and the loops that
            // call Print or EnterCooperator can run over every slot.
            ListCoop[i] = new Cooperator();
        }
    }
    //Quantity - количество сотрудников
    public int QuantityOfCooperators
    {
        get
        {
            return ListCoop.Length;
        }
    }
    public string namefirm
    {
        get
        {
            return NameFirm;
        }
        set
        {
            NameFirm = value;
        }
    }
    public string address
    {
        get
        {
            return Address;
        }
        set
        {
            Address = value;
        }
    }
    //ручной ввод сотрудников
    public void EnterCooperator()
    {
        
        // Every existing slot is re-entered from the keyboard, overwriting the data of each entry.
        for (int i = 0; i < ListCoop.Length; i++)
        {
            ListCoop[i].EnterCooperator();
            EnterAppCoop(ListCoop[i]);
        }
    }
    
    //Вывод информации о сотрудниках и фирме
    public void PrintListCooperators()
    {
        Console.WriteLine("Название фирмы: {0}\nАдрес: {1}\n", NameFirm, Address);
        for (int i = 0; i < ListCoop.Length; i++)
        {
            ListCoop[i].Print(); 
        }
    }
    //методы для поддержки интерфейса IEnumerable
    public IEnumerator GetEnumerator()
    {
        // The firm is its own enumerator, so only one enumeration can run at a time, and a second
        // foreach over the same firm continues from where the previous one stopped unless Reset is
        // called.
        return this;
    }

    /// <summary>
    /// Методы для поддержки интерфейса IEnumerator
    /// </summary>
    public void Reset()
    {
        curpos = -1;
    }

    public object Current
    {
        get
        {
            // Reading Current before the first MoveNext or after it returns false indexes with
            // curpos out of range and throws.
            return ListCoop[curpos];
        }
    }

    public bool MoveNext()
    {
        // curpos stops at the last index; once it gets there MoveNext keeps returning false until
        // Reset.
        if (curpos < ListCoop.Length - 1)
        {
            curpos++;
            return true;
        }
        else
            return false;
    }

    /// КОНЕЦ - PCLmethods
    
    //вспомогательный метод добавления информации о сотрудниках в фирму
    public void AddCoop()
    {
        EnterCooperator();
    }

    //удаление информации о сотруднике из фирмы
    public bool DelCoop(ref Firm f)
    {
        try
        {
            string name = "";
            string lastname = "";
            ushort age = 0;
            ushort flag;
            int key = 0;
            Console.Write("Вы хотите удалить информацию о сотруднике.");
            Enter(ref name, ref lastname, ref age);
            // Only the first confirmed match is handed back; answering 0 moves on to the next
            // employee with the same name, surname and age.
            foreach (Cooperator CoopInCurFirm in ListCoop)
            {
                if (CoopInCurFirm.CompareInfo(name, lastname, age))
                {
                    Console.Write("Эту информацию необходимо удалить? (д/н)");
                    CoopInCurFirm.Print();
                    Console.Write("Да - нажмите 1\tнет - нажмите н: 0");
                    // Anything other than a number that fits in ushort throws, which the catch
                    // below turns into a message followed by "not found" and a false result.
                    flag = Convert.ToUInt16(Console.ReadLine());
                    //удаление информации из фирмы по умолчанию
                    if (flag == 1)
                    {
                        // The chosen employee is stored into slot 0 of f, not removed here;
                        // operator - then drops every entry that is the same object as that slot.
                        // DelCoop needs f to hold at least one entry.
                        f.ListCoop[0] = CoopInCurFirm;
                        return true;
                    }
                }
                key++;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
        Console.WriteLine("Информация для удаления не найдена!");
        return false;
    }
    
    //Сравнение сотрудников по должностям
    public void CompareAppointments()
    {
        string name1 = "";
        string name2 = "";
        string lastname1 = "";
        string lastname2 = "";
        ushort age1 = 0;
        ushort age2 = 0;
        //создадим переменные для хранения данных о занимаемой должности
        string resultCoop1 = "";
        string resultCoop2 = "";
        //создаем флажки для определения успешного нахождения информации
        Boolean FlagName1 = false;
        Boolean FlagName2 = false;
        //Стартовое сообщение
        Console.WriteLine("Вы хотите сравнить долности сотрудников.");
        Enter(ref name1, ref lastname1, ref age1);
        Enter(ref name2, ref lastname2, ref age2);
        //сравнение информации
        foreach (Cooperator CoopInCurFirm in ListCoop)
        {
            //поиск должности для сотрудника 1
            if (CoopInCurFirm.CompareInfo(name1, lastname1, age1) == true)
            {
                resultCoop1 = CoopInCurFirm.AppointmentCooperator;
                FlagName1 = true;
            }
            //поиск должности для сотрудника 2
            if (CoopInCurFirm.CompareInfo(name2, lastname2, age2) == true)
            {
                resultCoop2 = CoopInCurFirm.AppointmentCooperator;
                FlagName2 = true;
            }
        }
        if(FlagName1 == false)
            Console.WriteLine("Сотрудник {0} {1} {2} не найден.\n", name1, lastname1, age1);
        if(FlagName2 == false)
            Console.WriteLine("Сотрудник {0} {1} {2} не найден.\n", name2, lastname2, age2);
        // Positions are compared as strings, which the menu input keeps to one of the enum names.
        if(FlagName1 == true && FlagName2 == true)
        {
            //если найдены
            if (resultCoop1 == resultCoop2)
                Console.WriteLine("Сотрудники занимают одинаковые должности.\n");
            else 
                Console.WriteLine("Сотрудники занимают разные должности.\n");
        }
    }
    //Перегрузки
    //операция сложения f и f1
    public static Firm operator +(Firm f, Firm f1)
    {
        // The result is one slot longer than f; only f1.ListCoop[0] is appended, as a fresh copy,
        // so later edits to f1's entry do not reach the result. f1 must hold at least one entry or
        // indexing throws.
        Firm res = new Firm(f.NameFirm,f.Address, (f.ListCoop.Length + 1));
        int i = 0;
        for (; i < (f.ListCoop.Length); i++) 
            res.ListCoop[i] = f.ListCoop[i];
        // In Main, f1 is the reusable myCoop firm whose single entry AddCoop has just overwritten
        // with keyboard input.
        Cooperator added = f1.ListCoop[0];
        res.ListCoop[i] = new Cooperator(added.name, added.lastname, added.age, added.lengthofwork, added.appointmentcooperator);
        return res;
    }
    //операция удаления f1 из f
    public static Firm operator -(Firm f, Firm f1)
    {
        // Removal is by object identity, not by field values. The result is one slot shorter, and
        // j is capped at that length, so when no entry matches the last element of f is lost
        // instead. Example: f has 3 entries and none match, so the result keeps entries 0 and 1.
        // On a firm with zero entries the length becomes -1 and the constructor throws.
        Firm res = new Firm(f.NameFirm, f.Address, (f.ListCoop.Length - 1));
        int j = 0;
        for (int i = 0; i < (f.ListCoop.Length); i++)
            if (f.ListCoop[i] != f1.ListCoop[0] && j < res.ListCoop.Length)
                res.ListCoop[j++] = f.ListCoop[i];
        return res;
    }

    //private methods

    //Обработка ввода даннх должностей сотрудников
    private void EnterAppCoop(Cooperator coop)
    {
        int choice = -1;
        while (choice < 0)
        {
            Console.WriteLine("Введите должность, которую занимает сотрудник.");
            Console.WriteLine("Программист, Аналитик, Менеджер, Бухгалтер, Секретарь, Директор");
            string s = Console.ReadLine();
            // IsDefined with a string matches the enum member names exactly and case-sensitively,
            // so only the six listed titles are accepted; the loop repeats until one is entered.
            if (Enum.IsDefined(typeof(Appointment), s))
            {
                coop.AppointmentCooperator = s;
                choice = 1;
            }
            else
            {
                Console.WriteLine("Некорректный ввод. Пожалуйста, повторите.");
            }
        }
        Console.Write("\n\n");
    }

    //ручной ввод информации о сотруднике
    private void Enter(ref string name, ref string lastname, ref ushort age)
    {
        Console.Write("Введите имя сотрудника:\t\t");
        name = Console.ReadLine();
        Console.Write("Введите фамилию:\t\t");
        lastname = Console.ReadLine();
        Console.Write("Введите возраст сотрудника:\t");
        // Like the other numeric prompts, this asks again for input that is not a valid ushort.
        age = Cooperator.EnterNumber();
        Console.Write("\n\n");
    }
}

//класс с набором функций
class MainFun
{
    //Главная функция
    static void Main()
    {
        //Создаем фирму
        Firm myFirm = new Firm();       //объект фирма
        Firm myCoop = new Firm();       //временный объект для внесения в myFirm
        bool flagExit = false;
        Console.Write("Домашнее задание - 'Фирма и сотрудники'\n");
        try
        {
            while (flagExit == false)
            {
                switch (Menu())
                {
                case 1:
                    //ввод информация о сотруднике
                    myCoop.AddCoop();
                    // The operator builds a new firm; myFirm is reassigned to it and the old array
                    // is discarded. Existing entries are shared between the old and new arrays,
                    // not copied.
                    myFirm = myFirm + myCoop;
                    break;
                 case 2:
                    //удаляем информацию о сотруднике
                    if (myFirm.DelCoop(ref myCoop))
                        myFirm = myFirm - myCoop;
                    break;
                case 3:
                    //сравниваем сотрудников
                    myFirm.CompareAppointments();
                    break;
                case 4:
                    //выводим список сотрудников
                    myFirm.PrintListCooperators();
                    break;
                case 5:
                    //выход из программы
                    flagExit = true;
                    break;
                default:
                    Console.Write("Ваш выбор не понятен. Пожалуйста, повторите.\n\n");
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
        // Keeps the console window open until a key is pressed.
        Console.Read();
    }

    //меню для вывода на экран и обработки запросов пользователя
    static int Menu()
    {
        int choise = 0;
        Console.Write("Меню:\n");
        Console.Write("Добавить информацию о сотруднике       - нажмите 1\n");
        Console.Write("Удалить информацию о сотруднике        - нажмите 2\n");
        Console.Write("Сравнить сорудников по должности       - нажмите 3\n");
        Console.Write("Распечатать список сотрудников         - нажмите 4\n");
        Console.Write("Выход                                  - нажмите 5\n\n"); 
        // Non-numeric input leaves choise at 0, which Main reports as not understood.
        int.TryParse(Console.ReadLine(), out choise);
        Console.Write("\n");
        return choise;
    }
}
